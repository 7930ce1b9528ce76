/*
 * Two poisoned-gold choices trade HP for a fixed amount of gold. The large one costs 20 damage per
 * rank for 400 gold, and the small one costs 5 per rank for 150. Both scale the damage by the
 * player's poison effect rate. Each is offered only while that damage is below current HP.
 */
using UnityEngine;
/// <summary>
/// 毒金イベント：全部手に入れる
/// </summary>
public class ChoiceTreasurePoisonLarge : IChoice
{
    private int money;
    private int hpMinus=10;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "全力で収集";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return hpMinus + "のダメージを受ける"+ System.Environment.NewLine+"金" +money+ "を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    /// <param name="rank">ランク</param>
    public void UpdateValue(Player player,int rank)
    {
        hpMinus = rank * 20;
        // Multiplies by the rate GetEffectRate returns for a poison effect, then divides by
        // Defs.REGIST_BASE using integer division. For example, rank 3 gives 60; a rate equal to
        // REGIST_BASE keeps 60, and half of it gives 30.
        hpMinus=hpMinus * player.GetEffectRate(new Effect(Defs.EFFECTS.poison, 1, 1)) / Defs.REGIST_BASE;
        money=400;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // Strictly greater, so a player whose HP equals the scaled damage is not offered this
        // choice.
        return player.GetHP() > hpMinus;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        player.ChangeHP(-hpMinus, Defs.DAMAGE_TYPE.gameEvent);
        player.ChangeMoney(money);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
/// <summary>
/// 毒金イベント：良い感じに手に入れる
/// </summary>
public class ChoiceTreasurePoisonSmall : IChoice
{
    private int money;
    private int hpMinus=10;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "手の届く範囲";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return hpMinus + "のダメージを受ける"+ System.Environment.NewLine+"金" +money+ "を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    /// <param name="rank">ランク</param>
    public void UpdateValue(Player player,int rank)
    {
        hpMinus = rank * 5;
        // Uses the same poison scaling as the large choice; rank 3 starts from 15 before scaling.
        hpMinus=hpMinus * player.GetEffectRate(new Effect(Defs.EFFECTS.poison, 1, 1)) / Defs.REGIST_BASE;
        money=150;
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // Same strict check as the large choice, against this choice's smaller damage.
        return player.GetHP() > hpMinus;
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        player.ChangeHP(-hpMinus, Defs.DAMAGE_TYPE.gameEvent);
        player.ChangeMoney(money);
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
