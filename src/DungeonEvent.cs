/*
 * Defines the serializable event types that a dungeon floor choice resolves to. Each concrete
 * event keeps what it was built with and, in DoEvent, finds GameManager on the "Managers" object
 * and hands control to the matching state: battle, random event, shop or reward. Every IsSecret
 * override shown returns false. DungeonEventTrap and DungeonObject are MonoBehaviours whose Start
 * and Update are empty.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Abstract base shared by every event that DungeonCreater returns and that DungeonNextData stores.
/// </summary>
[System.Serializable]
public abstract class IDungeonEvent
{
    protected IDungeonEvent()
    {
    }
    // ここでマネージャーをひっぱってきて、何かする
    public abstract void DoEvent(Player player);

    // 隠し宝箱の位置を調べる時に使う
    public abstract bool IsSecret();
}

[System.Serializable]
public class DungeonEventEnemy : IDungeonEvent
{
    /// <summary>
    /// Set only by the constructor, then handed to GameManager.EnterBattleState when the event
    /// runs.
    /// </summary>
    public Enemy enemy { get; private set; }
    public DungeonEventEnemy(Enemy e)
    {
        enemy = e;
    }
    public override void DoEvent(Player player)
    {
        GameObject managers = GameObject.Find("Managers");
        GameManager gameManager = managers.GetComponent<GameManager>();
        gameManager.EnterBattleState(enemy);
    }

    // 隠し宝箱の位置を調べる時に使う
    public override bool IsSecret()
    {
        return false;
    }
}

[System.Serializable]
public class DungeonEventRandom : IDungeonEvent
{
    /// <summary>
    /// イベントの種類
    /// </summary>
    public Defs.RANDOM_EVENT_ID RandomEventID { get; private set; }
    /// <summary>
    /// Passed both to EventManager.GetEventRandom and to each event's UpdateRandomValue.
    /// </summary>
    private int rank;
    public DungeonEventRandom(Defs.RANDOM_EVENT_ID eventID, int rankValue)
    {
        rank = rankValue;
        RandomEventID = eventID;
    }

    public override void DoEvent(Player player)
    {
        GameObject managers = GameObject.Find("Managers");
        GameManager gameManager = managers.GetComponent<GameManager>();

        // Every case sets the event's random values for this player and rank before OnHappen, and
        // only then hands the event to GameManager.
        switch (RandomEventID)
        {
            case Defs.RANDOM_EVENT_ID.Heal:
                IEvent eventHeal = new EventHeal();
                eventHeal.UpdateRandomValue(player, rank);
                eventHeal.OnHappen(player);
                gameManager.EnterRandomEvent(eventHeal);
                break;
            case Defs.RANDOM_EVENT_ID.Infomation:
                IEvent eventForesee = new EventForesee();
                eventForesee.UpdateRandomValue(player, rank);
                eventForesee.OnHappen(player);
                gameManager.EnterRandomEvent(eventForesee);
                break;
            case Defs.RANDOM_EVENT_ID.Random:
                EventManager eventManager = managers.GetComponent<EventManager>();
                // ランダムイベント作る
                IEvent eventRand = eventManager.GetEventRandom(player, rank);
                // Logs the name of the randomly chosen event before it runs.
                Debug.Log(eventRand.GetName());
                eventRand.UpdateRandomValue(player, rank);
                eventRand.OnHappen(player);
                gameManager.EnterRandomEvent(eventRand);
                break;
        }
    }

    // 隠し宝箱の位置を調べる時に使う
    public override bool IsSecret()
    {
        return false;
    }
}

[System.Serializable]
public class DungeonEventShop : IDungeonEvent
{
    //　ショップでスキルとかアイテム売ってるやつ
    private List<PlayerObj> goods;
    public DungeonEventShop(List<PlayerObj> playerObjs)
    {
        // Stores the caller's list itself, so any later change to that list is visible here.
        goods = playerObjs;
    }
    public override void DoEvent(Player player)
    {
        GameObject managers = GameObject.Find("Managers");
        GameManager gameManager = managers.GetComponent<GameManager>();
        gameManager.EnterShopState(goods);
    }

    // 隠し宝箱の位置を調べる時に使う
    public override bool IsSecret()
    {
        return false;
    }
}

/// <summary>
/// Both methods are empty, so this component does nothing when attached.
/// </summary>
public class DungeonEventTrap : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}

[System.Serializable]
public class DungeonEventTreasure : IDungeonEvent
{
    /// <summary>
    /// The list from DungeonCreater.CreateEventTreasure, passed unchanged to
    /// GameManager.EnterRewardState.
    /// </summary>
    private List<PlayerObj> rewards;
    public DungeonEventTreasure(List<PlayerObj> playerObjs)
    {
        rewards = playerObjs;
    }

    /// <summary>
    /// ここでマネージャーをひっぱってきて、何かする
    /// </summary>
    public override void DoEvent(Player player)
    {
        GameObject managers = GameObject.Find("Managers");
        GameManager gameManager = managers.GetComponent<GameManager>();
        gameManager.EnterRewardState(rewards);
    }

    /// <summary>
    /// 隠し宝箱の位置を調べる時に使う
    /// </summary>
    public override bool IsSecret()
    {
        return false;
    }
}

/// <summary>
/// Like DungeonEventTrap, its Start and Update are empty.
/// </summary>
public class DungeonObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
