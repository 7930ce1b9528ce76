using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベント：何もない部屋
/// </summary>
public class EventHeal : IEvent
{
    /// <summary>
    /// Rest event: heal, max HP up, or recover skill uses. Think may be hidden if no skill can
    /// recover.
    /// </summary>
    List<IChoice> choices = new List<IChoice>();//選択肢
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EventHeal()
    {
        //選択肢
        choices.Add(new ChoiceHeal());
        // Heal can be hidden at full HP; Exercise is always shown, so the event never ends up with
        // no buttons.
        choices.Add(new ChoiceExercise());
        choices.Add(new ChoiceThink());
    }

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>イベント名</returns>
    public string GetName()
    {
        return "休憩";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "珍しくモンスターの居ない部屋を見つけた。"+ System.Environment.NewLine+"周囲を確認すると、あなたは薪と火打石を取り出した…";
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
        // Must run when the room is entered, because Heal reads the player's current HP.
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
        // Weight 0 keeps this out of random rolls, so it must be placed by other means.
        return 0;
    }
    /// <summary>
    /// イベント発生時実行
    /// </summary>
    public void OnHappen(Player player)
    {
    }
}
