/*
 * Holds the seed, dungeon and level ids, the position, and a three-slot window of upcoming event
 * lists. AddFutureDungeon slides the window forward one slot and puts the newest list in the last
 * slot. OnMove trims every slot from one side according to the chosen direction. Slots start as
 * null and only AddFutureDungeon fills them, so OnMove needs all three filled first.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]

public class DungeonNextData
{
    public int seed;
    public int dungeonID;
    public int dungeonLevel;
    // 1 を渡すと 1-1,1-2,1-3 を作成
    public int dungeonPosition;
    /// <summary>
    /// Index 0 is the nearest floor and index 2 the farthest.
    /// </summary>
    private List<IDungeonEvent>[] dungeonEvents = new List<IDungeonEvent>[3];

    public List<IDungeonEvent>[] GetDungeonEvents()
    {
        return dungeonEvents;
    }

    //　次のダンジョンを追加する処理
    public void AddFutureDungeon(List<IDungeonEvent> dungeonNext)
    {
        // Example: slots [A, B, C] plus D become [B, C, D]; A is dropped.
        for (int i = 0; i < Defs.DUNGEON_CHOICE_NUM; i++)
        {
            dungeonEvents[i] = dungeonEvents[i + 1];
        }
        dungeonEvents[Defs.DUNGEON_CHOICE_NUM] = dungeonNext;
    }

    /// <summary>
    /// Moving left drops the last event of each slot and moving right drops the first; any other
    /// move type changes nothing.
    /// </summary>
    public void OnMove(DungeonManager.DungeonMoveType moveType)
    {
        switch (moveType)
        {
            case DungeonManager.DungeonMoveType.left: CutRight(); break;
            case DungeonManager.DungeonMoveType.right: CutLeft(); break;
            default: break;
        }
    }

    //　見えてるのは最後尾の３
    private void CutLeft()
    {
        for (int i = 0; i < Defs.DUNGEON_SHOW_FUTURE; i++)
        {
            // A slot with one event is left alone, so trimming never empties a slot.
            if (dungeonEvents[i].Count > 1)
            {
                dungeonEvents[i].RemoveAt(0);
            }
        }
    }
    private void CutRight()
    {
        for (int i = 0; i < Defs.DUNGEON_SHOW_FUTURE; i++)
        {
            if (dungeonEvents[i].Count > 1)
            {
                dungeonEvents[i].RemoveAt(dungeonEvents[i].Count - 1);
            }
        }
    }
}
