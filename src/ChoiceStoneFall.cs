/*
 * A falling-stone choice that always raises defence by the rank but also deals rank-scaled damage,
 * capped so the player keeps at least 1 HP. GetDesc drops the damage line when the capped damage
 * is zero.
 */
using UnityEngine;
/// <summary>
/// 落石イベント：見上げる
/// </summary>
public class ChoiceStoneFall : IChoice
{
    private int hpMinus;
    private int defUpValue=1;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "見上げた";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        if(hpMinus > 0)
            return hpMinus + "のダメージを受ける"+ System.Environment.NewLine+"防御力が"+defUpValue+"上昇";
        else
            return "防御力が"+defUpValue+"上昇";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player, int _rank)
    {
        // Rank 3 at 10 HP gives min(15, 9) = 9 damage. At 1 HP the cap gives 0, and GetDesc omits
        // the damage line.
        hpMinus = Mathf.Min(_rank*5,player.GetHP()-1);
        defUpValue = _rank;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // No condition is needed, because the cap in UpdateValue already keeps the damage
        // survivable.
        return true;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        player.ChangeHP(-hpMinus,Defs.DAMAGE_TYPE.gameEvent);
        player.characterStatus.ChangeDEF(defUpValue);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
