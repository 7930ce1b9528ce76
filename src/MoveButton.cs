using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// ダンジョンの通路ボタン。最前列のボタンだけが移動方向を持ち、押すとその部屋へ進んでイベントを起こす。
/// </summary>
[RequireComponent(typeof(Button))]
public class MoveButton : MonoBehaviour
{
    private IDungeonEvent dungeonEvent;
    private DungeonManager.DungeonMoveType moveType;
    // Rows behind the front are never given a move type, so their buttons do nothing.
    private bool hasMoveType = false;

    /// <summary>
    /// Set by the MoveButton*UI component of the same prefab from its SetData.
    /// </summary>
    public void SetDungeonEvent(IDungeonEvent ev)
    {
        dungeonEvent = ev;
    }

    /// <summary>
    /// Index in the front row: 0 is left, 1 is right.
    /// </summary>
    public void SetMoveType(int index)
    {
        if (index == 0)
        {
            moveType = DungeonManager.DungeonMoveType.left;
        }
        else if (index == 1)
        {
            moveType = DungeonManager.DungeonMoveType.right;
        }
        else
        {
            throw new InputWrongException();
        }
        hasMoveType = true;
    }

    public void SetAlpha(float alpha)
    {
        var canvasGroup = GetComponent<CanvasGroup>();
        if (canvasGroup != null)
        {
            canvasGroup.alpha = alpha;
        }
    }

    public void OnPush()
    {
        GameObject managers = GameObject.Find("Managers");
        // Nothing happens while a window, a battle or an animation is open.
        if (!hasMoveType || !managers.GetComponent<GameManager>().IsAllowMoveButton())
        {
            return;
        }
        Player player = managers.GetComponent<PlayerManager>().GetPlayer();
        //移動時の回復（戦士の聖遺物）
        int heal = RelicFunc.GainHPOnMove(player.CharacterRelics);
        if (heal > 0)
        {
            player.ChangeHP(heal, Defs.DAMAGE_TYPE.heal);
        }
        // OnMove counts the room first, so the event and the save after it see the new position.
        // The move destroys this button at the end of the frame; the event was kept here before.
        managers.GetComponent<DungeonManager>().OnMove(moveType);
        dungeonEvent.DoEvent(player);
    }
}
