using UnityEngine;
/// <summary>
/// 何もない部屋イベント：体をほぐす
/// </summary>
public class ChoiceExercise : IChoice
{
    /// <summary>
    /// Max HP gain, fixed by rank with no random part.
    /// </summary>
    private int valueHP;
    

    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "体をほぐす";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "最大HPが" + valueHP+ "上昇";
    }
    /// <summary>
    /// 乱数情報を更新する
    /// </summary>
    /// <param name="rank">ランク</param>
    public void UpdateValue(Player player,int rank)
    {
        // Rank 3 gives 6; rank 0 would give 0 and the button still shows.
        valueHP = (rank ) * 2;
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
        player.ChangeHPMax(valueHP);
        // The max HP change and the state change both happen in the same click.
        GameObject.Find("Managers").GetComponent<GameManager>().EnterMoveState();
        return true;
    }
}
