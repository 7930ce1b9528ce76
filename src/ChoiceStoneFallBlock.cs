/*
 * The blocking answer to the falling-stone trap gives the same rank-sized defence raise without
 * damage. It is offered only when defence reaches five times the rank.
 */
using UnityEngine;
/// <summary>
/// 落石イベント：受け止める
/// </summary>
public class ChoiceStoneFallBlock : IChoice
{
    private int conditionDef;
    private int defUpValue=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "受け止めた";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "条件：防御力" + conditionDef + "以上" + System.Environment.NewLine + "防御力が"+defUpValue+"上昇";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
        // Rank 3 requires defence 15 and then adds 3.
        conditionDef=_rank*5;
        defUpValue=_rank;
        
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // Inclusive, so defence exactly at the threshold qualifies.
        return player.GetDef() >= conditionDef;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        player.characterStatus.ChangeDEF(defUpValue);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
