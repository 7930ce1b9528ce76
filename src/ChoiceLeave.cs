using UnityEngine;
/// <summary>
/// 立ち去る
/// </summary>
public class ChoiceLeave : IChoice
{
    
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        // Exit with no cost or reward, shared by several events.
        return "立ち去る";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        // No effect to describe, so the description line is empty.
        return string.Empty;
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
        // Enters move state directly, skipping any reward step.
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
