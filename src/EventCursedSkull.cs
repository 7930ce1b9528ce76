using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// イベント：骸骨ゲット
/// </summary>
public class EventCursedSkull : IEvent
{
    /// <summary>
    /// The Leave choice lets the player turn down the cursed gold.
    /// </summary>
    List<IChoice> choices = new List<IChoice>();//選択肢
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public EventCursedSkull()
    {
        //選択肢
        choices.Add(new ChoiceGetCursedSkull());
        // Leave is always shown, so the room can be exited.
        choices.Add(new ChoiceLeave());
    }

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>イベント名</returns>
    public string GetName()
    {
        return "黄金の骸骨";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "部屋に足を踏み入れた途端、巨大な祭壇が目に飛び込んできた。"+ System.Environment.NewLine+""  + System.Environment.NewLine + "中心に<color=#bf0000>黄金の骸骨</color>が飾られているが、どうやら取り外せそうだ。宝物としては最上級だろう…";
    }
    /// <summary>
    /// イベント発生条件達成時を判断する
    /// <summary>
    /// <returns>発生する場合true</returns>
    public bool IsHappen(Player player,int rank)
    {
        // Only from rank 3, and once per run: OnHappen sets the flag this checks.
        return rank >2 && !player.eventFlags.Exists(x=>x == Defs.EVENT_FLAG.cursed_skull);
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateRandomValue(Player player,int rank)
    {
        // No values here are random; this call only keeps the event interface consistent.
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
        return 10;
    }
    /// <summary>
    /// イベント発生時実行
    /// </summary>
    public void OnHappen(Player player)
    {
        // Set as soon as the event happens, even if the player then leaves, so it never appears
        // again.
        player.eventFlags.Add(Defs.EVENT_FLAG.cursed_skull);
    }
}
