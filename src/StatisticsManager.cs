/*
 * Keeps per-run statistics in one StatisticsData object, held by a StatisticsManager that is
 * created before the first scene loads and survives scene loads. On first use, the static methods
 * find that instance by its GameObject name and then update counters on it. Update adds frame time
 * to gameTime until CountStop freezes it. When SaveLoadManager saves or loads its targets, the
 * data is written and read as one serialized object.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

/// <summary>
/// Counters for one run; Save and Load serialize all of these fields together.
/// </summary>
[System.Serializable]
public class StatisticsData
{
    public Defs.DIFFICULTY_TYPE difficulty;
    public Defs.JOB_TYPE job;
    public int enemyDefeated;
    public int damageDealed;
    public int damageTaken;
    public int battleTurnPassed;
    public float gameTime;
    public int blockedDamage;
    public int goldEarned;
    public int goldUsed;
}

public class StatisticsManager : MonoBehaviour, ISaveLoadTarget
{
    /// <summary>
    /// Cached instance, found by name the first time a static method needs it.
    /// </summary>
    static StatisticsManager statisticsManager = null;
    StatisticsData statisticsData = new StatisticsData();
    /// <summary>
    /// CountStop sets this to freeze gameTime and ClearAllData resets it; it is not part of the
    /// saved data.
    /// </summary>
    bool countStopped = false;
    public Player playerStored = null;


    [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.BeforeSceneLoad)]
    static void InitializeBeforeSceneLoad()
    {
        GameObject obj = new GameObject("StatisticsManager", typeof(StatisticsManager));
        DontDestroyOnLoad(obj);
    }

    /// <summary>
    /// Starts fresh data for a new run and resumes timing; playerStored is left unchanged.
    /// </summary>
    public static void ClearAllData()
    {
        if (statisticsManager == null)
        {
            statisticsManager = GameObject.Find("StatisticsManager").GetComponent<StatisticsManager>();
        }

        statisticsManager.statisticsData = new StatisticsData();
        statisticsManager.countStopped = false;
    }

    public void Save(BinaryFormatter formatter, FileStream fileStream)
    {
        formatter.Serialize(fileStream, statisticsData);
    }

    public void Load(BinaryFormatter formatter, FileStream fileStream)
    {
        // Replaces the whole data object; countStopped keeps its current value.
        statisticsData = (StatisticsData)formatter.Deserialize(fileStream);
        Debug.Log("[Statistics] " + statisticsData.enemyDefeated + ", " + statisticsData.damageDealed + ", " + statisticsData.damageTaken + ", " + statisticsData.battleTurnPassed + ", " + statisticsData.gameTime);
    }

    public void Update()
    {
        if (!countStopped)
        {
            // Adds real frame time in seconds; for example, 60 frames of 1/60 s add 1.0.
            statisticsData.gameTime += Time.deltaTime;
        }
    }

    static StatisticsData GetData()
    {
        if (statisticsManager == null)
        {
            statisticsManager = GameObject.Find("StatisticsManager").GetComponent<StatisticsManager>();
        }
        return statisticsManager.statisticsData;
    }

    public static Player GetPlayerStored()
    {
        if(statisticsManager == null)
        {
            statisticsManager = GameObject.Find("StatisticsManager").GetComponent<StatisticsManager>();
        }

        return statisticsManager.playerStored;
    }

    public static void EnemyDefeated()
    {
        GetData().enemyDefeated++;
    }

    public static void DamageTaken(int damageTaken)
    {
        // Negative amounts are dropped here and in DamageDealed. DamageBlocked and the gold
        // counters add any value.
        if (damageTaken < 0) { return; }
        GetData().damageTaken += damageTaken;
    }

    public static void DamageDealed(int damageDealed)
    {
        if(damageDealed < 0) { return; }
        GetData().damageDealed += damageDealed;
    }

    public static void BattleTurnPassed()
    {
        GetData().battleTurnPassed++;
    }

    public static void SetDifficulty(Defs.DIFFICULTY_TYPE difficulty)
    {
        GetData().difficulty = difficulty;
    }

    public static void SetJob(Defs.JOB_TYPE job)
    {
        GetData().job = job;
    }

    public static StatisticsData GetStatisticsData()
    {
        return GetData();
    }

    /// <summary>
    /// Stops the game-time clock and keeps the given player for GetPlayerStored.
    /// </summary>
    public static void CountStop(Player player)
    {
        if (statisticsManager == null)
        {
            statisticsManager = GameObject.Find("StatisticsManager").GetComponent<StatisticsManager>();
        }
        statisticsManager.countStopped = true;
        statisticsManager.playerStored = player;
    }

    public static void DamageBlocked(int blockedDamage)
    {
        GetData().blockedDamage += blockedDamage;
    }

    public static void GoldEarned(int earnedGold)
    {
        GetData().goldEarned += earnedGold;
    }
    
    public static void GoldUsed(int usedGold)
    {
        GetData().goldUsed += usedGold;
    }

}
