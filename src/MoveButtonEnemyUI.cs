/*
 * Hands an enemy room's event to the MoveButton on the same object and shows the enemy's name.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 敵の通路ボタンの表示
/// </summary>
public class MoveButtonEnemyUI : MonoBehaviour
{
    [SerializeField] private Text textName;

    public void SetData(DungeonEventEnemy dungeonEvent)
    {
        GetComponent<MoveButton>().SetDungeonEvent(dungeonEvent);
        textName.text = dungeonEvent.enemy.Name;
    }
}
