using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベント：金を得る
/// </summary>
public class EventMoneyGet : IEvent
{
    /// <summary>
    /// A single choice, so the player must take the gold.
    /// </summary>
    List<IChoice> choices = new List<IChoice>();//選択肢
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EventMoneyGet()
    {
        //選択肢
        choices.Add(new ChoiceGetMoney());
    }

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>イベント名</returns>
    public string GetName()
    {
        return "金貨の山";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "部屋に金貨がばら撒かれている。"+ System.Environment.NewLine+"使われなくなって久しい年代物のようだが、価値に問題はないだろう…";
    }
    /// <summary>
    /// イベント発生条件達成時を判断する
    /// <summary>
    /// <returns>発生する場合true</returns>
    public bool IsHappen(Player player,int rank)
    {
        return true;
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateRandomValue(Player player,int rank)
    {
        // Rolls every choice again for the current player and rank before display.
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
        // Weight 30, the largest here, so this event is the most common among those eligible.
        return 30;
    }
    /// <summary>
    /// イベント発生時実行
    /// </summary>
    public void OnHappen(Player player)
    {
    }
}
