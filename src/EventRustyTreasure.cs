using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベント：錆びついた宝箱
/// </summary>
public class EventRustyTreasure : IEvent
{
    /// <summary>
    /// Leave comes first; the other two choices are gated by HP or attack.
    /// </summary>
    List<IChoice> choices = new List<IChoice>();//選択肢
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EventRustyTreasure()
    {
        //選択肢
        choices.Add(new ChoiceLeave());
        // Forcing the chest costs HP; the skilful choice needs attack. Both grant one good item.
        choices.Add(new ChoiceGetRustyTreasure());
        choices.Add(new ChoiceGetRustyTreasureGood());
    }

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>イベント名</returns>
    public string GetName()
    {
        return "錆びついた宝箱";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "古びた宝箱が置いてある。"+ System.Environment.NewLine+"特に罠はないようだが、錆びついていて開かない…";
    }
    /// <summary>
    /// イベント発生条件達成時を判断する
    /// <summary>
    /// <returns>発生する場合true</returns>
    public bool IsHappen(Player player,int rank)
    {
        // From rank 2 onward.
        return rank > 1;
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateRandomValue(Player player,int rank)
    {
        // Sets the HP cost and the attack threshold from the rank.
        choices.ForEach(x => x.UpdateValue(player,rank));
    }
    /// <summary>
    /// 選択肢を取得
    /// </summary>
    /// <returns>選択肢</returns>
    public List<IChoice> GetChoices()
    {
        return choices;
    }
    /// <summary>
    /// 発生判定用乱数取得
    /// </summary>
    /// <returns>重み</returns>
    public int GetRatio()
    {
        // Weight 10, a third as likely as the gold pile.
        return 10;
    }
    /// <summary>
    /// イベント発生時実行
    /// </summary>
    public void OnHappen(Player player)
    {
    }
}
