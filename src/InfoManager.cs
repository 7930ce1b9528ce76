/*
 * Shows a details panel for an enemy by instantiating a prefab under a parent and hides it again.
 */
using UnityEngine;

public class InfoManager : MonoBehaviour
{
    [SerializeField]
    Transform infoParent;

    [SerializeField]
    GameObject enemyInfoPrefab;

    /// <summary>
    /// Only the most recent panel is tracked. LeaveInfo needs a prior EnterInfo and acts only on
    /// the last one created.
    /// </summary>
    GameObject createdInfo;

    public void EnterInfo(EnemyParameter enemy)
    {
        createdInfo = Instantiate(enemyInfoPrefab, infoParent);
        createdInfo.GetComponent<EnemyInfoUI>().SetData(enemy);
        createdInfo.GetComponent<EnemyInfoUI>().Activate();
    }

    public void LeaveInfo()
    {
        createdInfo.GetComponent<EnemyInfoUI>().Deactivate();
    }

}
