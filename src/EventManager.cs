/*
 * Holds a fixed set of random events and draws one, weighted among those allowed for the player
 * and rank. It shows the chosen event in the event window and closes that window when a choice
 * completes. After a choice matching the heal event's choices, a player with the priest relic gets
 * an extra status reward whose rank comes from the current room.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventManager : MonoBehaviour
{

    [SerializeField]
    private EventWindowUI eventWindowUI;

    /// <summary>
    /// Filled once in Start. The same instances are reused on every draw.
    /// </summary>
    private List<IEvent> events = new List<IEvent>();

    // Use this for initialization
    void Start()
    {
        events.Add(new EventMoneyGet());
        events.Add(new EventCursedSkull());
        events.Add(new EventRustyTreasure());
        events.Add(new EventStoneFallTrap());
        events.Add(new EventGuardian());
        events.Add(new EventDisenchant());
        events.Add(new EventUnbush());
        events.Add(new EventFountain());
        events.Add(new EventTreasurePoison());
        events.Add(new EventInspiration());
        events.Add(new EventChallengeMimic());
    }

    /**
     * 1回分のランダムイベントを取得
     */
    public IEvent GetEventRandom(Player player, int rank)
    {
        // Returns null when no event qualifies: Random.Range(0, 0) gives 0, and the loop has
        // nothing to return. It also returns null when every qualifying ratio is 0, because r
        // never drops below zero.
        List<IEvent> eventList = events.Where(x => x.IsHappen(player, rank)).ToList();
        int totalRatio = eventList.Sum(x => x.GetRatio());
        int r = Random.Range(0, totalRatio);

        IEvent result = null;
        foreach (IEvent ev in eventList)
        {
            r -= ev.GetRatio();
            if (r < 0)
            {
                result = ev;
                break;
            }
        }
        return result;
    }

    /**
     * イベント開始
     */
    public void EventStart(IEvent ev)
    {
        eventWindowUI.OnEnterEvent(ev);
    }

    /**
     * イベント終了
     **/
    public void EventEnd(IChoice choice)
    {
        var player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        if (choice.Execute(player))
        {
            eventWindowUI.OnLeaveEvent();
            GetStatusUpForPriest(choice);
        }
    }

    /// <summary>
    /// Ends a choice and hands control back to movement. EnterMoveState may then start a reserved
    /// event or the level change.
    /// </summary>
    public void NotifyChoiceEnd(IChoice choice)
    {
        GameObject managers = GameObject.Find("Managers");
        managers.GetComponent<TouchScreenManager>().GetTouchScreen().Deactivate();
        managers.GetComponent<GameManager>().EnterMoveState();
        eventWindowUI.OnLeaveEvent();
        GetStatusUpForPriest(choice);
    }

    /// <summary>
    /// 神官で報酬
    /// </summary>
    private void GetStatusUpForPriest(IChoice choice)
    {
        var player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        EventHeal eventHeal = new EventHeal();
        // Matches by runtime type against a fresh EventHeal's choices, so any choice of the same
        // class counts as a heal, whichever event offered it.
        if (eventHeal.GetChoices().Exists(x => x.GetType() == choice.GetType()))
        {
            if (player.CharacterRelics.Exists(x => x.GetID() == (int)Defs.RELICS.priest))
            {
                int rank = GetRank();
                GameManager gameManager = GameObject.Find("Managers").GetComponent<GameManager>();
                gameManager.EnterRewardState(RewardFunc.GetRewardStatusChange(rank, Defs.ENEMY_STATUS_CHANGE_TYPE.Balanced, Defs.RARITY.Common, rank));
            }
        }
    }

    /// <summary>
    /// Returns the rank of the first room range whose EndPosition + 1 is at least the current
    /// position. For example, with a range ending at 4, positions up to 5 fall in it. After
    /// checking index 10 without a match it logs and returns 1.
    /// </summary>
    private int GetRank()
    {
        DungeonData dungeonData = Resources.Load<DungeonData>("DungeonData");
        // Searches this object and its parents, so a DungeonManager must sit on one of them.
        DungeonManager dungeonManager = GetComponentInParent<DungeonManager>();
        Debug.LogFormat("dungeonId;{0},level:{1},room:{2}", dungeonManager.DungeonID, dungeonManager.DungeonLevel, dungeonManager.DungeonPosition);
        DungeonRoomsParameter[] roomParameters = dungeonData.DungeonParameterList[dungeonManager.DungeonID].LevelParameters[dungeonManager.DungeonLevel].RoomParameters;

        for (int i = 0; ; )
        {
            Debug.LogFormat("i:{0}", i);
            if (roomParameters[i].EndPosition + 1 >= dungeonManager.DungeonPosition)
            {
                return roomParameters[i].Rank;
            }
            i++;
            if (i > 10)
            {
                Debug.Log("some error occured.");
                return 1;
            }

        }
    }
}
