using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 泉イベント：飲む
/// </summary>
public class ChoiceFountainDrink : IChoice
{
    /// <summary>
    /// Same heal rule as ChoiceHeal: missing HP, at most half of max rounded up.
    /// </summary>
    private int valueHP;
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "飲んだ";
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
        // Max 30 at HP 25 gives min(5, 15) = 5.
        valueHP = Mathf.Min(player.GetHPMax()-player.GetHP(), (player.GetHPMax()+1)/ 2);
    }
    /// <summary>
    /// その選択肢のボタンを表示するか
    /// </summary>
    /// <returns>表示する場合true</returns>
    public bool IsAvailable(Player player)
    {
        // Hidden at full HP.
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
/// <summary>
/// 泉イベント：汲む
/// </summary>
public class ChoiceFountainDraw : IChoice
{
    
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        // Alternative to drinking that is always available, even at full HP.
        return "汲んだ";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "ポーションを得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    /// <param name="rank">ランク</param>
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
        // ItemData entry 0 is the item offered as the potion reward.
        ItemData itemData = Resources.Load<ItemData>("ItemData");
        List<PlayerObj> rewards=new List<PlayerObj>();
        rewards.Add(new Item(itemData.ItemParameterList[0]));
        // Goes through the reward state rather than straight to move state, so the item is picked
        // up there.
        GameObject.Find("Managers").GetComponent<GameManager>().EnterRewardState(rewards);
        return true;
    }
}
