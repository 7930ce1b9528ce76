/*
 * Builds the candidate events for one dungeon floor position from the DungeonData asset in
 * Resources. Create checks the position against the level's room count and then calls CreateSingle
 * once per requested event, passing the loop index. CreateSingle picks, in priority order, a boss
 * if the position is a boss floor, an information event for index 1 on the information floor, and
 * otherwise a weighted random room event from the room range that covers the position. The enemy
 * and boss builders fetch manager components from the "Managers" GameObject, so that object must
 * be in the scene.
 */
using System.Collections.Generic;
using UnityEngine;

public class DungeonCreater
{
    public static List<IDungeonEvent> Create(int seed, int dungeonID, int dungeonLevel, int dungeonPosition, int createNum)
    {
        List<IDungeonEvent> createdEvents = new List<IDungeonEvent>();
        DungeonData dungeonData = Resources.Load<DungeonData>("DungeonData");
        // The comparison is strict, so a position equal to RoomNum still gets events; only
        // positions beyond it return an empty list.
        if (dungeonData.DungeonParameterList[dungeonID].LevelParameters[dungeonLevel].RoomNum < dungeonPosition)
        {
            // 想定とは違う 
            return createdEvents;
        }
        // Each entry is rolled on its own. On a boss floor every entry becomes a boss event,
        // because the boss check ignores the index.
        for (int i = 0; i < createNum; i++)
        {
            createdEvents.Add(CreateSingle(dungeonData, dungeonID, dungeonLevel, dungeonPosition, i));
        }
        return createdEvents;
    }

    /// <summary>
    /// イベントを生成
    /// </summary>
    private static IDungeonEvent CreateSingle(
        DungeonData dungeonData,
        int dungeonID, int dungeonLevel, int dungeonPosition, int index)
    {
        // レベルのデータ
        // index=0 は確定のやつ
        DungeonLevelParameter dungeonLevelParameter
            = dungeonData.DungeonParameterList[dungeonID].LevelParameters[dungeonLevel];

        // ボス配置か調べる
        foreach (DungeonBossFloorParameter dungeonBossFloorParameter in dungeonLevelParameter.BossParameters)
        {
            // The first boss entry whose Position matches wins.
            if (dungeonBossFloorParameter.Position == dungeonPosition)
            {
                return CreateEventBoss(dungeonBossFloorParameter);
            }
        }

        // 情報配置の確認 今は2択のうち1つ分のを入れているので
        // 情報部屋
        if (dungeonLevelParameter.InfomationFloor == dungeonPosition && index == 1)
        {
            // Only the second choice (index 1) becomes the information event; index 0 falls
            // through to a normal room roll, and with createNum 1 the information event never
            // appears.
            return CreateEventInfomation();
        }


        // Both bounds are inclusive, and where ranges overlap the first listed range wins.
        foreach (DungeonRoomsParameter dungeonRoomsParameter in dungeonLevelParameter.RoomParameters)
        {
            if (dungeonRoomsParameter.StartPosition <= dungeonPosition
                && dungeonRoomsParameter.EndPosition >= dungeonPosition)
            {
                return CreateEvent(dungeonRoomsParameter);
            }
        }

        // Reached when no room range covers the position.
        throw new InputWrongException();
    }


    private static IDungeonEvent CreateEvent(DungeonRoomsParameter dungeonRoomsParameter)
    {
        //　割合を発生に
        int value = Random.Range(0, 100);
        // value lies in 0..99. Each frequency extends the running total, so with Enemy 50, Random
        // 20, Treasure 10 and Shop 20, values 0-49 give an enemy, 50-69 a random event, 70-79
        // treasure and 80-99 a shop.
        int cumulativeFreq = 0;

        cumulativeFreq += dungeonRoomsParameter.FreqEventEnemy;
        if (cumulativeFreq > value)
        {
            return CreateEventEnemy(dungeonRoomsParameter.Rank);
        }

        cumulativeFreq += dungeonRoomsParameter.FreqEventRandom;
        if (cumulativeFreq > value)
        {
            return CreateEventRandom(dungeonRoomsParameter.Rank);
        }

        cumulativeFreq += dungeonRoomsParameter.FreqEventTreasure;
        if (cumulativeFreq > value)
        {
            return CreateEventTreasure(dungeonRoomsParameter.Rank);
        }

        cumulativeFreq += dungeonRoomsParameter.FreqEventShop;
        if (cumulativeFreq > value)
        {
            return CreateEventShop(dungeonRoomsParameter.Rank);
        }

        // Reached when the four frequencies add up to less than value + 1, for example when they
        // total 90 and value is 95.
        throw new InputWrongException();
    }

    private static IDungeonEvent CreateEventInfomation()
    {
        // Information events always use rank 1, whatever the room's rank.
        return new DungeonEventRandom(Defs.RANDOM_EVENT_ID.Infomation, 1);
    }

    private static DungeonEventEnemy CreateEventBoss(DungeonBossFloorParameter dungeonBossFloorParameter)
    {
        //　ローカル変数
        EnemyManager enemyManager = GameObject.Find("Managers").GetComponent<EnemyManager>();
        DungeonManager dungeonManager = GameObject.Find("Managers").GetComponent<DungeonManager>();
        // BossID modulo the candidate count picks the enemy: BossID 5 with 2 candidates picks
        // index 1. An empty candidate array raises DivideByZeroException.
        Defs.ENEMYS enemyID = dungeonBossFloorParameter.EnemyCandidate[dungeonManager.BossID % dungeonBossFloorParameter.EnemyCandidate.Length];
        // A boss is created with rank 1, whatever the room's rank.
        return new DungeonEventEnemy(new Enemy(enemyManager.GetData(enemyID), 1));
    }

    private static DungeonEventRandom CreateEventRandom(int baseRank)
    {
        return new DungeonEventRandom(RandomFunc.GetRandomEventID(), baseRank);
    }

    private static DungeonEventEnemy CreateEventEnemy(int baseRank)
    {
        GameObject managers = GameObject.Find("Managers");
        EnemyManager enemyManager = managers.GetComponent<EnemyManager>();
        PlayerManager playerManager = managers.GetComponent<PlayerManager>();

        bool isNormalPlayer = playerManager.GetPlayer().Difficulty == Defs.DIFFICULTY_TYPE.normal;
        // 内部でrank確定
        int rankEnemy = RandomFunc.GetRandomRankEnemy(baseRank);

        // The enemy type is drawn at the rolled rank, but the Enemy itself is created with the
        // room's baseRank.
        return new DungeonEventEnemy(new Enemy(enemyManager.GetRandomEnemy(rankEnemy, isNormalPlayer), baseRank));
    }

    private static DungeonEventTreasure CreateEventTreasure(int baseRank)
    {
        // Treasure asks for TREASURE_OBJ_NUM objects with the flag true, while the shop below asks
        // for SHOP_OBJ_NUM with false.
        List<PlayerObj> objs = RandomFunc.GetRandomObj(baseRank, Defs.TREASURE_OBJ_NUM, true);
        return new DungeonEventTreasure(objs);
    }

    private static DungeonEventShop CreateEventShop(int baseRank)
    {
        List<PlayerObj> objs = RandomFunc.GetRandomObj(baseRank, Defs.SHOP_OBJ_NUM, false);
        return new DungeonEventShop(objs);
    }

}
