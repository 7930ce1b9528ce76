/*
 * Shows a text string and destroys its object once the animation on layer 0 has nearly finished.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class TextEffect : MonoBehaviour
{
  [SerializeField]
  private UnityEngine.UI.Text text;

  Animator animator;

  public void SetText(string str)
  {
    text.text = str;
  }

  void Start()
  {
    animator = GetComponent<Animator>();
  }

  void Update ()
  {
    // Destroys the object after 99% of the current state's normalized time.
    if (animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.99f) {
      Destroy (gameObject);
    }
  }
}
