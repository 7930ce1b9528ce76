/*
 * Fades a window in and out through its Animator and blocks input only while it is open. A close
 * can also take other objects to destroy when the fade-out ends. Activate destroys any still
 * pending, so they never outlive a reopen.
 */
using System.Collections.Generic;

using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CanvasGroup))]
public class WindowAnime : MonoBehaviour
{
  List<GameObject> delayedKillObjects = new List<GameObject>();
  private bool isReservedEnd = false;

  public void Activate()
  {
    delayedKillObjects.ForEach(x => Destroy(x));
    delayedKillObjects.Clear();

    gameObject.SetActive(true);
    GetComponent<Animator>().SetTrigger("FadeIn");
    GetComponent<CanvasGroup>().blocksRaycasts = true;
    isReservedEnd = false;
  }

  public void Deactivate()
  {
    GetComponent<CanvasGroup>().blocksRaycasts = false;
    // Input stops at once, but the fade-out trigger is set in Update, and only while the object is
    // active.
    isReservedEnd = true;
  }

  public void Deactivate(List<GameObject> objectsToKill)
  {
    delayedKillObjects.AddRange(objectsToKill);
    GetComponent<CanvasGroup>().blocksRaycasts = false;
    isReservedEnd = true;
  }

  public void Update()
  {
    // The flag is cleared before the trigger so FadeOut is set only once for each close.
    if (isReservedEnd && gameObject.activeSelf) {
      isReservedEnd = false;
      GetComponent<Animator>().SetTrigger("FadeOut");
    }
  }

  public void OnAnimeEnd()
  {
    // Destroys the objects queued by Deactivate and then hides the window.
    delayedKillObjects.ForEach(x => Destroy(x));
    delayedKillObjects.Clear();

    gameObject.SetActive(false);
  }
}
