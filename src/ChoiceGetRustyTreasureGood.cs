/*
 * A cost-free way to open the rusty chest, offered only when the player's attack reaches a
 * rank-scaled threshold. It then grants one reward from RandomFunc.GetRandomObjGood. UpdateValue
 * sets the threshold and rank before the other methods use them.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 錆びついた宝箱：優雅に
/// </summary>
public class ChoiceGetRustyTreasureGood : IChoice
{
    private int conditionAtk;
    private int rank=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "華麗な剣技";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "条件：攻撃力" + conditionAtk+ "以上"+ System.Environment.NewLine + "宝物を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        // Rank 3 requires attack 3 * 8 = 24.
        conditionAtk = _rank * 8;
        rank=_rank;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // Inclusive, so attack exactly equal to the threshold qualifies.
        return player.GetAtk() >= conditionAtk;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        List<PlayerObj> rewards=RandomFunc.GetRandomObjGood(rank,1);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterRewardState(rewards);
        return true;
    }
}
