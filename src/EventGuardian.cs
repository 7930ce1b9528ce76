using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベント：守護者戦闘
/// </summary>
public class EventGuardian : IEvent
{
    /// <summary>
    /// The guardian can be declined; fighting it queues EventGuardianWin.
    /// </summary>
    List<IChoice> choices = new List<IChoice>();//選択肢
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EventGuardian()
    {
        //選択肢
        choices.Add(new ChoiceLeave());
        // The enemy is rolled in UpdateValue, so UpdateRandomValue must run before GetDesc shows
        // its name.
        choices.Add(new ChoiceGuardianBattle());
    }

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>イベント名</returns>
    public string GetName()
    {
        return "守護者の宝";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "部屋の隅に、異様な雰囲気を放つモンスターが居る。"+ System.Environment.NewLine+""  + System.Environment.NewLine + "しかし、襲い掛かってくる様子は無さそうだ。"+ System.Environment.NewLine+"あなたは、そのモンスターが宝を守っていることに気づいた…";
    }
    /// <summary>
    /// イベント発生条件達成時を判断する
    /// <summary>
    /// <returns>発生する場合true</returns>
    public bool IsHappen(Player player,int rank)
    {
        // From rank 3 onward, and repeatable since no flag is set.
        return rank >2 ;
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateRandomValue(Player player,int rank)
    {
        // Each call rolls a new guardian enemy.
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


/// <summary>
/// イベント：守護者戦闘勝利
/// </summary>
public class EventGuardianWin : IEvent
{
    /// <summary>
    /// Follow-up event, reserved only by ChoiceGuardianBattle.
    /// </summary>
    List<IChoice> choices = new List<IChoice>();//選択肢
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EventGuardianWin()
    {
        //選択肢
        choices.Add(new ChoiceGuardianTresureGet());
    }

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>イベント名</returns>
    public string GetName()
    {
        return "守護者の宝";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "咆哮を残し、守護者は倒れていく。"+ System.Environment.NewLine+""  + System.Environment.NewLine + "あなたは宝に…";
    }
    /// <summary>
    /// イベント発生条件達成時を判断する
    /// <summary>
    /// <returns>発生する場合true</returns>
    public bool IsHappen(Player player,int rank)
    {
        // Never rolled at random; it exists only through ReserveEvent.
        return false;
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateRandomValue(Player player,int rank)
    {
        // Called by ChoiceGuardianBattle with the room rank before the event is reserved.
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
        // Weight 0 keeps it out of random selection.
        return 0;
    }
    /// <summary>
    /// イベント発生時実行
    /// </summary>
    public void OnHappen(Player player)
    {
    }
}
