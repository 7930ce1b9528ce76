/*
 * These are the two answers to an ambush event. ChoiceUnbush fights a random enemy of the event's
 * rank and records the unbushed flag on the player. ChoiceUnbushDodge only returns to movement and
 * is offered only once that flag exists, so dodging opens up only after the player has chosen to
 * fight an ambush before.
 */
using UnityEngine;

/// <summary>
/// なだれイベント：戦う
/// </summary>
public class ChoiceUnbush : IChoice
{
    private Enemy enemy;
    private int rank=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "迎え撃つ";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return enemy.Name + "と戦闘になる";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        rank=_rank;
        bool isNormalMode=GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer().Difficulty==Defs.DIFFICULTY_TYPE.normal;
        // The enemy is picked at the event rank itself and is created here so GetDesc can name it,
        // which means UpdateValue must run before GetDesc.
        enemy=new Enemy(GameObject.Find("Managers").GetComponent<EnemyManager>().GetRandomEnemy(rank,isNormalMode),rank);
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
        // Checked first so the flag is added at most once, however many ambushes are fought.
        if(!player.eventFlags.Exists(x=>x == Defs.EVENT_FLAG.unbushed))
        {
            player.eventFlags.Add(Defs.EVENT_FLAG.unbushed);
        }
        GameManager gameManager=GameObject.Find("Managers").GetComponent<GameManager>();
        // The flag is already recorded before the battle starts, whatever its outcome.
        gameManager.EnterBattleState(enemy);
        return true;
    }
}
/// <summary>
/// なだれイベント：逃げる
/// </summary>
public class ChoiceUnbushDodge : IChoice
{
    
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "素早く逃げる";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "条件：不意打ちされたことがある";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // Any earlier choice of ChoiceUnbush enables this dodge.
        return player.eventFlags.Exists(x=>x == Defs.EVENT_FLAG.unbushed);
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
