/*
 * Picks enemy definitions from a serialized EnemyData table, either directly by enum ID or at
 * random by rank, weighted by rarity.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{

    [SerializeField]
    private EnemyData enemyData;

    /// <summary>
    /// Casts the enum straight to a list index, so EnemyParameterList must be ordered the same way
    /// as Defs.ENEMYS.
    /// </summary>
    public EnemyParameter GetData(Defs.ENEMYS ID)
    {
        return enemyData.EnemyParameterList[(int)ID];
    }

    public EnemyParameter GetRandomEnemy(int rank, bool isNormal)
    {
        // Keeps enemies of the exact rank and never Special rarity. When isNormal is true, it also
        // drops those whose nerf type is delete.
        List<EnemyParameter> enemyParameterList = enemyData.EnemyParameterList.FindAll(x => x.Rank == rank && x.Rarity != Defs.RARITY.Special && (!isNormal || x.NerfType != Defs.ENEMY_NERF_TYPE.delete));
        if (enemyParameterList.Count == 0)
        {
            Debug.Log("Rank " + rank + " enemy not found.");
            if (rank <= 1) throw new InputWrongException();
            // Falls back one rank at a time. An empty result at rank 1 or below throws instead of
            // recursing further.
            return GetRandomEnemy(rank - 1, isNormal);
        }

        // Weighted pick. With ratios 5 and 1 the total is 6. If r is 5, the first entry leaves 0,
        // which is not below zero, and the second leaves −1, so the second entry is chosen.
        int totalRatio = enemyParameterList.Sum(x => RandomFunc.GetRarityRatio(x.Rarity));
        int r = Random.Range(0, totalRatio);
        foreach (EnemyParameter enemyParameter in enemyParameterList)
        {
            r -= RandomFunc.GetRarityRatio(enemyParameter.Rarity);
            if (r < 0)
            {
                return enemyParameter;
            }
        }
        throw new InputWrongException();
    }

}
