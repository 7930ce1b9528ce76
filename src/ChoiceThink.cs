/*
 * A rest choice that hands control to skill selection instead of applying an effect itself.
 * Execute switches the SkillArea button into skill-heal mode and opens the touch screen, passing
 * OnCancel as its cancel callback. Execute itself changes no player values.
 */
using UnityEngine;
/// <summary>
/// 何もない部屋イベント：スキル回復
/// </summary>
public class ChoiceThink : IChoice
{
    /// <summary>
    /// 名前取得
    /// </summary>
    /// <returns>選択肢名</returns>
    public string GetName()
    {
        return "考え事をする";
    }
    /// <summary>
    /// 説明文を取得
    /// </summary>
    /// <returns>説明文</returns>
    public string GetDesc()
    {
        return "スキル一つの使用回数が半分回復";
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
        // Offered only if some valid skill is below its use maximum. Each checked entry is cast to
        // Skill, so the skill list is expected to hold Skill objects.
        return player.playerSkills.Items.Exists(x => x.IsValid() && ((Skill)x).GetTimesOfUse() < ((Skill)x).GetTimesOfUseMax());
    }
    /// <summary>
    /// 処理を実行する
    /// </summary>
    /// <returns>部屋退場可能な場合true</returns>
    public bool Execute(Player player)
    {
        GameObject.Find("SkillArea").GetComponent<ChoiceButton>().SetSkillHealMode();
        GameObject managers=GameObject.Find("Managers");
        managers.GetComponent<TouchScreenManager>().GetTouchScreen().Activate(OnCancel,"使用回数を回復するスキルを選んでください");
        // Returning false reports that the room cannot be left yet, which keeps the player in the
        // skill selection.
        return false;
    }
    /// <summary>
    /// キャンセル時実行
    /// </summary>
    private void OnCancel()
    {
        GameObject managers=GameObject.Find("Managers");
        // Cancelling only closes the touch screen.
        managers.GetComponent<TouchScreenManager>().GetTouchScreen().Deactivate();
    }
}
