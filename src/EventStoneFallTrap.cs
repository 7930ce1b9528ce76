using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベント：落石の罠
/// </summary>
public class EventStoneFallTrap : IEvent
{
    /// <summary>
    /// No Leave here, so the player must pick one of the two stone choices.
    /// </summary>
    List<IChoice> choices = new List<IChoice>();//選択肢
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EventStoneFallTrap()
    {
        //選択肢
        choices.Add(new ChoiceStoneFall());
        // The first choice is always available with capped damage, so the player is never stuck
        // when defence is too low.
        choices.Add(new ChoiceStoneFallBlock());
    }

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>イベント名</returns>
    public string GetName()
    {
        return "落石の罠";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "突然足元が沈み込んだ。次の瞬間、天井が開き、<color=#bf0000>石が降ってきた！</color>"+ System.Environment.NewLine+"あなたは咄嗟に石を…";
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
        // Must run with current HP, because the damage cap depends on it.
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
        // Weight 10.
        return 10;
    }
    /// <summary>
    /// イベント発生時実行
    /// </summary>
    public void OnHappen(Player player)
    {
    }
}
