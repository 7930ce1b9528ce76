using UnityEngine;

/// <summary>
/// 宝箱の通路ボタン。中身は部屋に入るまで見せないので、表示は prefab のまま。
/// </summary>
public class MoveButtonTreasureUI : MonoBehaviour
{
    public void SetData(DungeonEventTreasure dungeonEvent)
    {
        GetComponent<MoveButton>().SetDungeonEvent(dungeonEvent);
    }
}
