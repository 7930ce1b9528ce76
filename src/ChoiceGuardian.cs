/*
 * The guardian encounter is chained through two choices. ChoiceGuardianBattle starts a fight
 * against a randomly chosen enemy and reserves an EventGuardianWin to follow it. That event's only
 * choice, ChoiceGuardianTresureGet, hands out three rewards. The rank given to UpdateValue is
 * carried along the chain, so the follow-up reward uses the same rank as the fight.
 */
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 守護者：戦闘
/// </summary>
public class ChoiceGuardianBattle : IChoice
{
    private Enemy enemy;
    private int rank=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "武器を構える";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "(危険)"+enemy.Name + "と戦闘になる" + System.Environment.NewLine+"宝物を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        // The difficulty is read from the PlayerManager's player and decides which pool
        // GetRandomEnemy draws from.
        bool isNormalMode=GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer().Difficulty==Defs.DIFFICULTY_TYPE.normal;
        rank=_rank;
        // The enemy is picked one rank above the event but built with the event rank. For example,
        // at rank 3 the pick uses 4 and the Enemy gets 3. GetDesc reads this enemy, so UpdateValue
        // must run before GetDesc.
        enemy=new Enemy(GameObject.Find("Managers").GetComponent<EnemyManager>().GetRandomEnemy(rank+1,isNormalMode),rank);
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        return true;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        GameManager gameManager=GameObject.Find("Managers").GetComponent<GameManager>();
        // The win event's choice values are set and OnHappen is called now, then the event is
        // reserved before EnterBattleState switches to the fight.
        IEvent e=new EventGuardianWin();
        e.UpdateRandomValue(player,rank);
        e.OnHappen(player);
        gameManager.ReserveEvent(e);
        gameManager.EnterBattleState(enemy);
        return true;
    }
}

/// <summary>
/// 守護者：宝をゲット
/// </summary>
public class ChoiceGuardianTresureGet : IChoice
{
    int rank=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "手を伸ばした";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "宝物を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        rank=_rank;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        return true;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        List<PlayerObj> rewards=RandomFunc.GetRandomObjGood(rank,3);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterRewardState(rewards);
        return true;
    }
}
