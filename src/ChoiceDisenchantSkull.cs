using UnityEngine;

/// <summary>
/// 骸骨：解呪を頼む
/// </summary>
public class ChoiceDisenchantSkull : IChoice
{
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        // Lifts the curse: gives up the skull relic and pays 200 gold.
        return "解呪を頼んだ";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "呪いの骸骨を失う"+System.Environment.NewLine+"金200を支払う";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int _rank)
    {
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // Needs both 200 gold and the cursed_skull relic, the one ChoiceGetCursedSkull grants.
        return player.Money>=200 && player.CharacterRelics.Exists(x => x.GetID() == (int)Defs.RELICS.cursed_skull);
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        // Gold is taken before the relic is removed, and neither step is checked again after
        // IsAvailable.
        player.ChangeMoney(-200);
        GameObject.Find("Managers").GetComponent<PlayerObjManager>().RemoveObj(Defs.RELICS.cursed_skull);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
