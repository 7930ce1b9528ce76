/*
 * Only hands the shop event to the MoveButton on the same object, which runs it when pushed.
 */
using UnityEngine;

/// <summary>
/// ショップの通路ボタン。品揃えは店に入るまで見せないので、表示は prefab のまま。
/// </summary>
public class MoveButtonShopUI : MonoBehaviour
{
    public void SetData(DungeonEventShop dungeonEvent)
    {
        GetComponent<MoveButton>().SetDungeonEvent(dungeonEvent);
    }
}
