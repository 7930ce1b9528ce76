/*
 * A rusty-chest choice that trades rank-scaled HP damage for one reward from
 * RandomFunc.GetRandomObjGood. UpdateValue must run first, since it sets both the damage and the
 * rank that IsAvailable and Execute read.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 錆びついた宝箱：開ける
/// </summary>
public class ChoiceGetRustyTreasure : IChoice
{
    private int hpMinus;
    /// <summary>
    /// Defaults to 1 so a reward rank exists even if UpdateValue has not been called.
    /// </summary>
    private int rank=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "こじ開ける";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return hpMinus + "のダメージを受ける" + System.Environment.NewLine + "宝物を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        // Rank 3 gives 3 * 5 = 15 damage.
        hpMinus = _rank * 5;
        rank=_rank;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // Strictly greater, so with 15 damage the player needs at least 16 HP and the cost never
        // brings HP to zero.
        return player.GetHP() > hpMinus ;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        player.ChangeHP(-hpMinus, Defs.DAMAGE_TYPE.gameEvent);
        List<PlayerObj> rewards=RandomFunc.GetRandomObjGood(rank,1);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterRewardState(rewards);
        return true;
    }
}
