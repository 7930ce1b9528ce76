/*
 * A skull-altar choice that adds 300 gold and the cursed_skull relic, then returns the game to
 * movement. It is the counterpart of ChoiceDisenchantSkull, which is offered only while this relic
 * is held.
 */
using UnityEngine;
/// <summary>
/// 骸骨：ゲット
/// </summary>
public class ChoiceGetCursedSkull : IChoice
{
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "懐に入れる";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "金300を得る" + System.Environment.NewLine + "呪いの骸骨を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int rank)
    {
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
        player.ChangeMoney(300);
        RelicData data = Resources.Load<RelicData>("RelicData");
        PlayerObjManager playerObjManager = GameObject.Find("Managers").GetComponent<PlayerObjManager>();
        // Takes the RelicParameterList entry at the index equal to the cursed_skull enum value, so
        // that list's order has to line up with Defs.RELICS.
        playerObjManager.Add(new Relic(data.RelicParameterList[(int)Defs.RELICS.cursed_skull]));
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
