/*
 * Tracks the player's place in the dungeon as a dungeon ID, a level and a room position, plus a
 * seed. It keeps a rolling window of pregenerated future rooms for the move buttons. Start builds
 * the first window, and OnMove advances it one room at a time. When the position passes the
 * level's RoomNum, GameManager calls GoNextLevel twice. The first call plays the level-clear
 * event, and the second runs the change effect, whose callback ToNextLevel rebuilds the window and
 * saves. Only the data object is serialized, so anything kept outside it is rebuilt rather than
 * saved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DungeonManager : MonoBehaviour, ISaveLoadTarget
{

    /// <summary>
    /// Holds the seed, ID, level, position and future rooms. The properties below read and write
    /// straight through to it, so Save captures them without extra copying.
    /// </summary>
    DungeonNextData data;

    PlayerManager playerManager;

    int Seed { get { return data.seed; } set { data.seed = value; } }
    public int DungeonID { get { return data.dungeonID; } private set { data.dungeonID = value; } }
    public int DungeonLevel { get { return data.dungeonLevel; } private set { data.dungeonLevel = value; } }
    public int DungeonPosition { get { return data.dungeonPosition; } private set { data.dungeonPosition = value; } }

    /// <summary>
    /// Kept outside data, so Save does not write it; it is rolled again in Start and after each
    /// level change.
    /// </summary>
    public int BossID { get; private set; }

    /// <summary>
    /// Makes GoNextLevel two-phase. It is false before the clear event and true while that event is
    /// showing.
    /// </summary>
    private bool clearEventCalled = false;

    public enum DungeonMoveType
    {
        left,
        right,
    }

    [SerializeField]
    DungeonButtonUI dungeonButtonUI;

    [SerializeField]
    DungeonAdvanceEffect dungeonAdvanceEffect;

    [SerializeField]
    DungeonChangeEffect dungeonChangeEffect;

    DungeonData dungeonData;

    // Start is called before the first frame update
    void Start()
    {
        data = new DungeonNextData();
        // Because the int overload of Random.Range excludes its upper bound, int.MaxValue itself
        // is never chosen.
        this.Seed = UnityEngine.Random.Range(int.MinValue, int.MaxValue);
        this.DungeonID = 0;
        this.DungeonLevel = 0;
        this.DungeonPosition = 0;
        this.BossID = UnityEngine.Random.Range(0, 3);

        // Fills positions 0 to DUNGEON_SHOW_FUTURE−1 of level 0 from the seed, so equal seeds give
        // equal rooms.
        for (int i = 0; i < Defs.DUNGEON_SHOW_FUTURE; i++)
        {
            data.AddFutureDungeon(DungeonCreater.Create(this.Seed, DungeonID, DungeonLevel, i, 2 + i));
        }

        dungeonButtonUI.Init(data.GetDungeonEvents());


        playerManager = GameObject.Find("Managers").GetComponent<PlayerManager>();
        dungeonData = Resources.Load<DungeonData>("DungeonData");
    }

    /// <summary>
    /// Increments the position before generating the new room, so the room appended sits
    /// DUNGEON_SHOW_FUTURE−1 steps ahead. For example, after moving to position 1 the new room is
    /// generated for position DUNGEON_SHOW_FUTURE, which keeps the window size constant.
    /// </summary>
    public void OnMove(DungeonManager.DungeonMoveType moveType)
    {
        this.DungeonPosition++;
        data.OnMove(moveType);
        data.AddFutureDungeon(DungeonCreater.Create(Seed, DungeonID, DungeonLevel, DungeonPosition + Defs.DUNGEON_SHOW_FUTURE-1, 4));
        dungeonButtonUI.UpdateToNext(data.GetDungeonEvents()[2], moveType);
        dungeonAdvanceEffect.SetAnime();

        // Uses the same test as CheckLevelCleared. With RoomNum 10, the boss music starts once the
        // position reaches 11.
        if (dungeonData.DungeonParameterList[DungeonID].LevelParameters[DungeonLevel].RoomNum < DungeonPosition)
        {
            SoundManager.PlayBGM(ClipContainer.BGM.boss);
        }
    }

    public bool CheckLevelCleared()
    {
        if (dungeonData.DungeonParameterList[DungeonID].LevelParameters[DungeonLevel].RoomNum < DungeonPosition)
        {
            Debug.Log("Clear Stage");
            return true;
        }
        return false;
    }

    /// <summary>
    /// Returns true when the room just left (position − 1) matches a boss entry's Position.
    /// GameManager uses this to write the continue save right after a boss room.
    /// </summary>
    public bool IsSaveTimingForContinue()
    {
        DungeonLevelParameter dungeonLevelParameter = dungeonData.DungeonParameterList[DungeonID].LevelParameters[DungeonLevel];
        foreach (var item in dungeonLevelParameter.BossParameters)
        {
            if (item.Position == DungeonPosition - 1)
            {
                return true;
            }
        }
        return false;
    }

    public void Save(System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter, System.IO.FileStream fileStream)
    {
        formatter.Serialize(fileStream, data);

    }

    /// <summary>
    /// The whole data object is replaced, so the UI and level visuals must be refreshed from it
    /// here.
    /// </summary>
    public void Load(System.Runtime.Serialization.Formatters.Binary.BinaryFormatter formatter, System.IO.FileStream fileStream)
    {
        data = (DungeonNextData)formatter.Deserialize(fileStream);
        dungeonButtonUI.Init(data.GetDungeonEvents());
        dungeonChangeEffect.OnLoad(data.dungeonLevel);
    }
    /// <summary>
    /// Level indices are zero-based. On normal difficulty the game ends after level index 1, and on
    /// any other difficulty after level index 2.
    /// </summary>
    private bool IsGameClearedOnLevelClear()
    {
        Player player = playerManager.GetPlayer();
        if (player.Difficulty == Defs.DIFFICULTY_TYPE.normal)
        {
            if (DungeonLevel >= 1)
            {
                return true;
            }
        }
        else
        {
            if (DungeonLevel >= 2)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Records the clear per difficulty in PlayerPrefs and throws for any other difficulty. It then
    /// drops the autosave so a finished run cannot be resumed.
    /// </summary>
    private void OnGameCleared()
    {
        Player player = playerManager.GetPlayer();
        switch (player.Difficulty)
        {
            case Defs.DIFFICULTY_TYPE.normal:
                PlayerPrefs.SetInt("GROVAL_CLEARED_NORMAL", 1);
                break;
            case Defs.DIFFICULTY_TYPE.hard:
                PlayerPrefs.SetInt("GROVAL_CLEARED_HARD", 1);
                break;
            default:
                throw new System.NotImplementedException();
        }
        GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>().ClearSaveData(SaveLoadManager.SaveDataType.autoSave);
        StatisticsManager.CountStop(player);
    }
    /// <summary>
    /// Returns the last-boss event whenever IsGameClearedOnLevelClear holds, whatever the
    /// difficulty, and the ordinary boss-defeated event otherwise.
    /// </summary>
    private IEvent GetLevelClearEvent()
    {
        Player player = playerManager.GetPlayer();
        if (player.Difficulty == Defs.DIFFICULTY_TYPE.normal)
        {
            if (IsGameClearedOnLevelClear())
            {
                return new EventLastBossDefeatedHard();
            }
        }
        else
        {
            if (IsGameClearedOnLevelClear())
            {
                return new EventLastBossDefeatedHard();
            }
        }
        return new EventBossDefeated();
    }
    private void NextLevelEvent()
    {
        SoundManager.PlayBGM(ClipContainer.BGM.win);
        if (IsGameClearedOnLevelClear())
        {
            OnGameCleared();
        }
        Player player = playerManager.GetPlayer();
        IEvent bossDefeatedEvent = GetLevelClearEvent();
        // Scales the event's random value with depth: level 0 gives 3, level 1 gives 5 and level 2
        // gives 7.
        bossDefeatedEvent.UpdateRandomValue(player, DungeonLevel * 2 + 3);
        bossDefeatedEvent.OnHappen(player);
        // Shows the event through GameManager. When its choice ends, EnterMoveState runs again and
        // makes the second GoNextLevel call.
        GetComponent<GameManager>().EnterRandomEvent(bossDefeatedEvent);
    }

    /// <summary>
    /// ダンジョン階層移動
    /// </summary>
    /// <returns>移動可能ならばtrue</returns>
    public bool GoNextLevel()
    {
        // First call: runs the clear event and returns false. The position is not reset, so
        // CheckLevelCleared stays true and the next move-state entry comes back here.
        if (!clearEventCalled)
        {
            clearEventCalled = true;
            NextLevelEvent();
            return false;
        }
        clearEventCalled = false;
        // Second call: clears the flag, then plays the level change with the next level's name.
        // ToNextLevel runs as the effect's callback, not right away.
        dungeonChangeEffect.OnChangeLevel(DungeonLevel + 1, ToNextLevel, dungeonData.DungeonParameterList[DungeonID].LevelParameters[DungeonLevel + 1].Name);
        return true;
    }
    private void ToNextLevel()
    {
        // If there is no further level, only the log runs. The boss re-roll and both saves below
        // still happen.
        if (DungeonLevel + 1 < dungeonData.DungeonParameterList[DungeonID].LevelParameters.Length)
        {
            this.DungeonLevel++;
            Debug.LogFormat("dungeonlevel:{0}", this.DungeonLevel);
            // Resetting the position to 0 ends the cleared state, and the window is rebuilt for
            // the new level from position 0.
            this.DungeonPosition = 0;
            for (int i = 0; i < Defs.DUNGEON_SHOW_FUTURE; i++)
            {
                data.AddFutureDungeon(DungeonCreater.Create(this.Seed, DungeonID, DungeonLevel, i, 2 + i));
            }
            dungeonButtonUI.Init(data.GetDungeonEvents());

            var player = playerManager.GetPlayer();
            // Forgets boss knowledge from the previous level so it does not carry into the new
            // one.
            player.eventFlags.Remove(Defs.EVENT_FLAG.know_boss_info);
        }
        else
        {
            Debug.Log("Final Level");
        }

        BossID = UnityEngine.Random.Range(0, 3);

        var saveLoadManager = GameObject.Find("SaveLoadManager").GetComponent<SaveLoadManager>();
        saveLoadManager.DoSave(SaveLoadManager.SaveDataType.autoSave);
        saveLoadManager.DoSave(SaveLoadManager.SaveDataType.forContinue);
        TipsChecker.NotifyContinue();
    }

    /// <summary>
    /// True only on the final level, and only at exactly RoomNum + 1. That is the first position at
    /// which CheckLevelCleared becomes true.
    /// </summary>
    public bool isGameClearedOnEvent()
    {
        return IsGameClearedOnLevelClear() && dungeonData.DungeonParameterList[DungeonID].LevelParameters[DungeonLevel].RoomNum + 1 == DungeonPosition;
    }
}
