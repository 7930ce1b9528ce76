/*
 * Hands the event to the MoveButton on the same object, then names the button by the event's
 * random ID.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ？？？、休憩、情報屋の通路ボタンの表示
/// </summary>
public class MoveButtonRandomUI : MonoBehaviour
{
    [SerializeField] private Text textName;

    public void SetData(DungeonEventRandom dungeonEvent)
    {
        GetComponent<MoveButton>().SetDungeonEvent(dungeonEvent);
        // Any ID other than these three leaves the button's text unchanged.
        switch (dungeonEvent.RandomEventID)
        {
            case Defs.RANDOM_EVENT_ID.Heal:
                textName.text = GameString.RANDOM_EVENT_NAME_HEAL;
                break;
            case Defs.RANDOM_EVENT_ID.Random:
                textName.text = GameString.RANDOM_EVENT_NAME_RANDOM;
                break;
            case Defs.RANDOM_EVENT_ID.Infomation:
                textName.text = GameString.RANDOM_EVENT_NAME_INFO;
                break;
        }
    }
}
