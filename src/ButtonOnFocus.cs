/*
 * Gives a button a grow-on-focus animation and a click sound through an EventTrigger whose entries
 * are added at Start. Pointer down or enter sets the animator's Expanded flag, pointer exit clears
 * it, and pointer up plays the sound and then clears it. The sound plays only when the button is
 * expanded and interactable.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger))]
[RequireComponent(typeof(Button))]
[RequireComponent(typeof(Animator))]
public class ButtonOnFocus : MonoBehaviour
{
  private Button button;
  private Animator animator;

  private bool isExpand = false;

  [SerializeField]
  private ClipContainer.SE seSet = ClipContainer.SE.select;

  // Use this for initialization
  void Start ()
  {
    EventTrigger trigger = GetComponent<EventTrigger>();
    //PointerDown time
    EventTrigger.Entry down = new EventTrigger.Entry();
    down.eventID = EventTriggerType.PointerDown;
    EventTrigger.TriggerEvent pointerDown = new EventTrigger.TriggerEvent();
    pointerDown.AddListener(OnEnter);
    down.callback = pointerDown;
    trigger.triggers.Add(down);

    //PointerEnter time
    EventTrigger.Entry enter = new EventTrigger.Entry();
    enter.eventID = EventTriggerType.PointerEnter;
    EventTrigger.TriggerEvent pointerEnter = new EventTrigger.TriggerEvent();
    pointerEnter.AddListener(OnEnter);
    enter.callback = pointerEnter;
    trigger.triggers.Add(enter);

    EventTrigger.Entry up = new EventTrigger.Entry();
    up.eventID = EventTriggerType.PointerUp;
    EventTrigger.TriggerEvent pointerUp = new EventTrigger.TriggerEvent();
    pointerUp.AddListener(OnPointerUp);
    // OnPointerUp is added before OnExit, so the sound check still sees the button as expanded.
    pointerUp.AddListener(OnExit);
    up.callback = pointerUp;
    trigger.triggers.Add(up);

    //PointerExit time
    EventTrigger.Entry exit = new EventTrigger.Entry();
    exit.eventID = EventTriggerType.PointerExit;
    EventTrigger.TriggerEvent pointerExit = new EventTrigger.TriggerEvent();
    pointerExit.AddListener(OnExit);
    exit.callback = pointerExit;
    trigger.triggers.Add(exit);

    button = GetComponent<Button>();
    animator = GetComponent<Animator>();
  }

  private void OnEnter (BaseEventData data)
  {
    // An inventory button with no valid player does not expand. Inventory and shop buttons expand
    // even when not interactable, but they make no sound then.
    InventoryButtonUI invButton = GetComponent<InventoryButtonUI>();
    if (invButton != null) {
      if (invButton.PlayerObj == null || !invButton.PlayerObj.IsValid()) {
        return;
      }
    }
    var shopButton = GetComponent<ShopButton>();

    if (invButton == null && shopButton == null && !button.IsInteractable()) {
      return;
    }
    // Guarded so repeated enter and down events do not set the animator flag again.
    if (isExpand) { return; }
    isExpand = true;
    animator.SetBool("Expanded", true);
  }

  private void OnExit (BaseEventData data)
  {
    if (!isExpand) { return; }
    isExpand = false;
    animator.SetBool("Expanded", false);
  }

  private void OnPointerUp (BaseEventData data)
  {
    if (isExpand && button.interactable) {
      SoundManager.PlaySE(seSet);
    }
  }

  public void SetSE (ClipContainer.SE _se)
  {
    seSet = _se;
  }
}
