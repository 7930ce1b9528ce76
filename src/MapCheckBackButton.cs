/*
 * Paired with MapCheckButton. It shows a back button while the map is being checked and makes sure
 * the dungeon buttons are visible during the check. Deactivate restores their earlier state and
 * lets the MapCheckButton reopen its window.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapCheckBackButton : MonoBehaviour
{
  MapCheckButton mapCheckButton;

  [SerializeField]
  private UnityEngine.UI.Text text;
  [SerializeField]
  private DungeonButtonUI dungeonButtonUI;
  private bool dungeonUIWasActive;

  // Use this for initialization
  void Start ()
  {

  }

  // Update is called once per frame
  void Update ()
  {
  }

  public void Activate(string str, MapCheckButton _mapCheckButton)
  {
    mapCheckButton = _mapCheckButton;
    text.text = str;
    gameObject.SetActive(true);

    // Remembers whether the dungeon buttons were already shown, so Deactivate hides them only if
    // this method turned them on.
    dungeonUIWasActive = dungeonButtonUI.gameObject.activeSelf;
    if (!dungeonUIWasActive) {
      dungeonButtonUI.gameObject.SetActive(true);
    }
  }

  public void Deactivate()
  {
    if (!dungeonUIWasActive) {
      dungeonButtonUI.gameObject.SetActive(false);
    }
    gameObject.SetActive(false);
    // Needs Activate to have run first, because mapCheckButton is set only there.
    mapCheckButton.OnExit();
  }
}
