using UnityEngine;
using UnityEngine.UI;

public class MapCheckButton : MonoBehaviour
{
  [SerializeField]
  private GameObject window;
  [SerializeField]
  private MapCheckBackButton backButton;
  [SerializeField]
  private string backButtonStr;

	// Use this for initialization
	void Start ()
  {
		
	}

  /// <summary>
  /// Hides the window and hands control to the back button, which calls OnExit to show it again.
  /// </summary>
  public void OnPush ()
  {
    window.SetActive(false);
    backButton.Activate(backButtonStr, this);
  }

  public void OnExit()
  {
    window.SetActive(true);
  }

	// Update is called once per frame
	void Update ()
  {
		
	}
}
