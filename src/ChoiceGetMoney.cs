using UnityEngine;
/// <summary>
/// 何もない部屋：金を得る
/// </summary>
public class ChoiceGetMoney : IChoice
{
    /// <summary>
    /// Gold amount rolled by UpdateValue; GetDesc shows it, so the text always matches what Execute
    /// pays.
    /// </summary>
    private int value;

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "かき集める";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "金" + value + "を得る";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    public void UpdateValue(Player player,int rank)
    {
        // Random.Range with ints excludes the upper bound: rank 2 gives 45 to 119 gold.
        value = Random.Range(( rank + 1 ) * 15, ( rank + 1 ) * 40 );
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
        player.ChangeMoney(value);
        // Returning to move state closes the room after paying out.
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
