using UnityEngine;
/// <summary>
/// 何もない部屋イベント：休む
/// </summary>
public class ChoiceHeal : IChoice
{
    /// <summary>
    /// HP to restore, clamped to the missing amount so the description never promises more than can
    /// be healed.
    /// </summary>
    private int valueHP;


    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "じっくり休む";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        if(valueHP>0)return "HPを"+valueHP+"回復する";
        else return "体力満タン";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    /// <param name="rank">ランク</param>
    public void UpdateValue(Player player,int rank)
    {
        // At most half of max HP, rounded up: max 51, HP 10 gives min(41, 26) = 26.
        valueHP = Mathf.Min(player.GetHPMax()-player.GetHP(), (player.GetHPMax()+1)/ 2);
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // At full HP the amount is 0, which hides the button.
        return valueHP>0;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        player.ChangeHP(valueHP,Defs.DAMAGE_TYPE.gameEvent);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
