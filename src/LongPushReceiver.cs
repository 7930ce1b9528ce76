/*
 * Turns pointer down and up events into one short push or one long push, sent to an
 * ILongShortPushReceiver on the same object. The press is timed in FixedUpdate ticks against
 * Defs.TIME_SHORT_PUSH.
 */
using UnityEngine;
using UnityEngine.EventSystems;

[RequireComponent(typeof(EventTrigger))]
public class LongPushReceiver : MonoBehaviour
{
  private bool pushed = false;
  private int pushTimeCount = 0;

  private ILongShortPushReceiver pushReceiver;

  // Use this for initialization
  void Start ()
  {
    EventTrigger trigger = GetComponent<EventTrigger>();

    //PointerDown time
    EventTrigger.Entry down = new EventTrigger.Entry();
    down.eventID = EventTriggerType.PointerDown;
    EventTrigger.TriggerEvent pointerDown = new EventTrigger.TriggerEvent();
    pointerDown.AddListener(OnPush);
    down.callback = pointerDown;
    trigger.triggers.Add(down);

    //PointerUp time
    EventTrigger.Entry up = new EventTrigger.Entry();
    up.eventID = EventTriggerType.PointerUp;
    EventTrigger.TriggerEvent pointerUp = new EventTrigger.TriggerEvent();
    pointerUp.AddListener(OnPushEnd);
    up.callback = pointerUp;
    trigger.triggers.Add(up);

    pushReceiver = GetComponent<ILongShortPushReceiver>();
  }

  void FixedUpdate ()
  {
    // While held, the long push fires as soon as the count reaches the threshold, and the count
    // and pressed state are reset so the release fires nothing more.
    if (pushed) {
      pushTimeCount += 1;
      if (pushTimeCount >= Defs.TIME_SHORT_PUSH) {
        pushReceiver.OnLongPush();
        pushTimeCount = 0;
        pushed = false;
      }
    } else if (pushTimeCount > 0) {
      // After a release the next tick reports the press: a short push if the count stayed below
      // the threshold, for example 5 ticks against a threshold of 6.
      if (pushTimeCount < Defs.TIME_SHORT_PUSH) {
        pushReceiver.OnShortPush();
      } else {
        pushReceiver.OnLongPush();
      }
      pushTimeCount = 0;
    }
  }

  public void OnPush (BaseEventData data)
  {
    if (pushed) {
      return;
    }
    pushed = true;
  }

  public void OnPushEnd (BaseEventData data)
  {
    pushed = false;
  }
}
