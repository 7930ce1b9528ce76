/*
 * Checks the shipped data assets through the game's own builders. Every dungeon level yields rooms
 * up to its boss, and every enemy builds and decides an attack. Every item, skill, equip and relic
 * must keep its ID and name through binary serialization.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using Xunit;

/// <summary>The shipped data assets, through the game's own code.</summary>
public class DataTests
{
    [Fact]
    public void EveryPositionOfEveryLevelHasRoomsAndEachLevelEndsInItsBoss()
    {
        Play.NewRun();
        var dungeon = Resources.Load<DungeonData>("DungeonData").DungeonParameterList[0];
        // At least three levels must exist, so the loop cannot pass while checking nothing.
        Assert.True(dungeon.LevelParameters.Length >= 3);
        for (int level = 0; level < dungeon.LevelParameters.Length; level++)
        {
            int rooms = dungeon.LevelParameters[level].RoomNum;
            // Positions run from 0 through RoomNum inclusive. A request for 4 events gives 4 at
            // each position, at RoomNum all are enemy events, and one past it gives none.
            for (int position = 0; position <= rooms; position++)
                Assert.Equal(4, DungeonCreater.Create(7, 0, level, position, 4).Count);
            Assert.All(DungeonCreater.Create(7, 0, level, rooms, 2), e => Assert.IsType<DungeonEventEnemy>(e));
            Assert.Empty(DungeonCreater.Create(7, 0, level, rooms + 1, 2));
        }
    }

    [Fact]
    public void EveryEnemyCanBeBuiltAndDecidesAnAttack()
    {
        Play.NewRun();
        foreach (var parameter in Resources.Load<EnemyData>("EnemyData").EnemyParameterList)
        {
            var enemy = new Enemy(parameter, 1);
            Assert.NotNull(enemy.NextAttack);
            Assert.True(enemy.GetHP() > 0, parameter.Name);
        }
    }

    [Fact]
    public void EveryObjectSurvivesASaveAndLoad()
    {
        Play.NewRun();
        var objects = Resources.Load<ItemData>("ItemData").ItemParameterList.Select(p => (PlayerObj)new Item(p))
            .Concat(Resources.Load<SkillData>("SkillData").SkillParameterList.Select(p => new Skill(p)))
            .Concat(Resources.Load<EquipData>("EquipData").EquipParameterList.Select(p => new Equip(p)))
            .Concat(Resources.Load<RelicData>("RelicData").RelicParameterList.Select(p => new Relic(p)));
        var formatter = new BinaryFormatter();
        foreach (var obj in objects)
        {
            var stream = new MemoryStream();
            formatter.Serialize(stream, obj);
            stream.Position = 0;
            var loaded = (PlayerObj)formatter.Deserialize(stream);
            Assert.Equal(obj.GetID(), loaded.GetID());
            Assert.Equal(obj.GetName(), loaded.GetName());
        }
    }
}
