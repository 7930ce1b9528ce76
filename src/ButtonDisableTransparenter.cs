/*
 * Sets the label to white while the button is interactable and to the disabled colour otherwise,
 * checking every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDisableTransparenter : MonoBehaviour
{
  [SerializeField]
  private UnityEngine.UI.Text text;
  private Button button;


  void Start ()
  {
    button = GetComponent<Button>();
  }

  void Update ()
  {
    text.color = button.interactable ? Color.white : ColorExtensions.disable;
  }
}
