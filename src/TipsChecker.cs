/*
 * Decides which tutorial tip to request at set points in play; TipsManager handles display and
 * shown-state. Dungeon checks branch on the player's difficulty and match fixed pairs of level and
 * position. Battle and reward checks walk an ordered list and request only the first tip not yet
 * shown, so each call brings at most one new tip. The continue notice is given on normal
 * difficulty only.
 */
using UnityEngine;

public class TipsChecker
{

    /// <summary>
    /// A new game clears only the per-game shown flags, then requests the first tip.
    /// </summary>
    public static void TipsCheckGameStart()
    {
        TipsManager.ClearShown();
        TipsManager.ShowTips(TipsManager.TipsID.basic_choise);
    }

    public static void TipsCheckDungeon(int dungeonLevel, int dungeonPosition)
    {
        Player player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        // Any difficulty other than normal takes the hard path.
        if(player.Difficulty == Defs.DIFFICULTY_TYPE.normal)
        {
            TipsCheckNormal(dungeonLevel, dungeonPosition);
        }else
        {
            TipsCheckHard(dungeonLevel, dungeonPosition);
        }
    }

    public static void TipsCheckHard(int dungeonLevel, int dungeonPosition)
    {
        // On the hard path, this is the only tip.
        if (dungeonLevel == 0 && dungeonPosition == 1)
        {
            TipsManager.ShowTips(TipsManager.TipsID.basic_hard);
        }
    }

    /// <summary>
    /// Only positions on levels 0 and 1 are checked. For example, level 1, position 5 requests
    /// advanced_config_elem.
    /// </summary>
    public static void TipsCheckNormal(int dungeonLevel, int dungeonPosition)
    {
        if (dungeonLevel == 0 && dungeonPosition == 4)
        {
            TipsManager.ShowTips(TipsManager.TipsID.basic_rank);
        }
        else if (dungeonLevel == 0 && dungeonPosition == 6)
        {
            TipsManager.ShowTips(TipsManager.TipsID.basic_boss1);
        }
        else if (dungeonLevel == 0 && dungeonPosition == 8)
        {
            TipsManager.ShowTips(TipsManager.TipsID.basic_save);
        }
        else if (dungeonLevel == 0 && dungeonPosition == 12)
        {
            TipsManager.ShowTips(TipsManager.TipsID.basic_boss2);
        }
        else if (dungeonLevel == 1 && dungeonPosition == 1)
        {
            TipsManager.ShowTips(TipsManager.TipsID.advanced_element);
        }
        else if (dungeonLevel == 1 && dungeonPosition == 5)
        {
            TipsManager.ShowTips(TipsManager.TipsID.advanced_config_elem);
        }else if (dungeonLevel == 1 && dungeonPosition == 9)
        {
            TipsManager.ShowTips(TipsManager.TipsID.basic_enemy_info);
        }
    }

    public static void TipsCheckBattle()
    {
        TipsManager.TipsID[] tipsArray = 
        {
            TipsManager.TipsID.basic_battle1,
            TipsManager.TipsID.basic_battle2,
            TipsManager.TipsID.basic_battle3,
            TipsManager.TipsID.basic_battle4
        };
        foreach (var tips in tipsArray)
        {
            // This check is needed here as well as in ShowTips, so that the loop skips tips
            // already shown and stops at the first new one. For example, with battle1 already
            // shown, the next call requests battle2.
            if (!TipsManager.IsShown(tips))
            {
                TipsManager.ShowTips(tips);
                return;
            }
        }
    }

    public static void TipsCheckReward()
    {
        TipsManager.TipsID[] tipsArray = 
        {
            TipsManager.TipsID.basic_reward,
            TipsManager.TipsID.basic_items,
            TipsManager.TipsID.basic_longtap
        };
        foreach (var tips in tipsArray)
        {
            if (!TipsManager.IsShown(tips))
            {
                TipsManager.ShowTips(tips);
                return;
            }
        }
    }

    public static void TipsCheckRelic()
    {
        if (!TipsManager.IsShown(TipsManager.TipsID.basic_relic))
        {
            TipsManager.ShowTips(TipsManager.TipsID.basic_relic);
            return;
        }
    }

    public static void NotifyContinue()
    {
        Player player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();
        if(player.Difficulty != Defs.DIFFICULTY_TYPE.normal)
        {
            return;
        }

        // ShowTips also skips tips already shown, so notify_continue appears only while its flag
        // is clear.
        if (!TipsManager.IsShown(TipsManager.TipsID.basic_continue))
        {
            TipsManager.ShowTips(TipsManager.TipsID.basic_continue);
        }
        else
        {
            TipsManager.ShowTips(TipsManager.TipsID.notify_continue);
        }
    }

}
