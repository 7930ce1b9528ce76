/*
 * Builds the three stat-up reward choices (HP, ATK and DEF) from the rank's row in the
 * StatusChangeData asset. GetRewardStatusChange starts each choice at that stat's base value. For
 * ranks above 1 and types other than Balanced, it then rerolls choices with GetStatusData,
 * upgrades some to Rare through CheckRare, and forces one Rare when rank exceeds basicRank and
 * none was rolled. A warrior relic can then add small random bonuses before each StatusData is
 * wrapped in a StatusChange.
 */
using System.Collections.Generic;
using UnityEngine;

public class RewardFunc
{
    // レア度の取得
    private static bool CheckRare(Defs.RARITY rarity, bool isSameType)
    {
        // isSameType is true when the stat being checked matches the change type. A Rare rarity
        // then upgrades 40 percent of the time instead of 5; Common and UnCommon never upgrade a
        // mismatched stat.
        int rarePercent;
        switch (rarity)
        {
            case Defs.RARITY.Special:
                rarePercent = 75;   //75%
                break;
            case Defs.RARITY.Rare:
                rarePercent = isSameType ? 40 : 5;   // 40/5％
                break;
            case Defs.RARITY.UnCommon:
                rarePercent = isSameType ? 15 : 0;   // 15/無し
                break;
            default:
                rarePercent = isSameType ? 4 : 0;   // 4/無し
                break;
        }

        // Range(0, 100) gives 0..99, so a chance of 0 never passes and 75 passes for 75 of the 100
        // values.
        int value_rare = Random.Range(0, 100);    // 割合を発生に

        return (value_rare < rarePercent);
    }

    // 変化の値
    private static StatusData GetStatusData(StatusChangeParameter targetParameter, int baseStatusType, int HPChange, int ATKChange, int DEFChange)
    {
        // Only the stat whose index equals baseStatusType gets its base value; each stat then adds
        // its change times its additional value. With type 1, ATKBase 3, ATKAdd 2, ATKChange 1,
        // HPChange -1 and HPAdd 5, the result is HP -5, ATK 5, DEF 0.
        int HP = (baseStatusType == 0) ? targetParameter.HPBaseValue : 0;
        HP += HPChange * targetParameter.HPAdditionalValue;
        int ATK = (baseStatusType == 1) ? targetParameter.ATKBaseValue : 0;
        ATK += ATKChange * targetParameter.ATKAdditionalValue;
        int DEF = (baseStatusType == 2) ? targetParameter.DEFBaseValue : 0;
        DEF += DEFChange * targetParameter.DEFAdditionalValue;

        return new StatusData(HP, 0, ATK, DEF);
    }

    public static List<PlayerObj> GetRewardStatusChange(int rank, Defs.ENEMY_STATUS_CHANGE_TYPE statusChangeType, Defs.RARITY rarity, int basicRank)
    {
        Debug.LogFormat("rank;{0}", basicRank);
        // The table is indexed from rank - 1, so rank must be between 1 and the list's length.
        StatusChangeData statusChangeData = Resources.Load<StatusChangeData>("StatusChangeData");

        List<StatusData> statusDatas = new List<StatusData>();

        StatusChangeParameter statusChangeParameter
            = statusChangeData.StatusChangeParameterList[rank - 1];// 固定分

        // The default choices are one stat each at its base value, in the order HP, ATK, DEF,
        // matching the indexes used below.
        statusDatas.Add(new StatusData(
            statusChangeParameter.HPBaseValue,
            0,
            0,
            0));
        statusDatas.Add(new StatusData(
            0,
            0,
            statusChangeParameter.ATKBaseValue,
            0)
            );
        statusDatas.Add(new StatusData(
            0,
            0,
            0,
            statusChangeParameter.DEFBaseValue)
            );

        // Every choice starts as Common; only the rare steps below raise one.
        List<Defs.RARITY> rarities = new List<Defs.RARITY>();
        rarities.Add(Defs.RARITY.Common);
        rarities.Add(Defs.RARITY.Common);
        rarities.Add(Defs.RARITY.Common);

        // A Balanced type or rank 1 skips all rerolls and rare upgrades, leaving only the base
        // values and the warrior bonus.
        if (rank > 1 && statusChangeType != Defs.ENEMY_STATUS_CHANGE_TYPE.Balanced)
        {
            //　0~49の50%
            if (rank > 3 && Random.Range(0, 100) < 50)
            {
                // Picks one of the three choices and replaces it with all three additional values
                // together.
                int value = Random.Range(0, 3);
                statusDatas[value]
                    = new StatusData(
                        statusChangeParameter.HPAdditionalValue,
                        0,
                        statusChangeParameter.ATKAdditionalValue,
                        statusChangeParameter.DEFAdditionalValue
                    );
            }

            // 0 HP, 1 ATK, 2 DEF
            for (int i = 0; i < 3; i++)
            {
                // Only stats other than the favoured one are rerolled. For Offensive (1) and i = 0
                // in the 50 percent branch, HPChange is -1 and ATKChange 1, giving HP -HPAdd and
                // ATK ATKBase + ATKAdd: HP is traded for attack.
                if ((int)statusChangeType != i)
                {
                    int valueStatusChange = Random.Range(0, 100);
                    // 0~49の50%
                    if (valueStatusChange < 50)
                    {
                        statusDatas[i]
                            = GetStatusData(
                                statusChangeParameter,                     //確定部分
                                (int)statusChangeType,
                                (i == 0 ? -1 : 0) + (statusChangeType == Defs.ENEMY_STATUS_CHANGE_TYPE.Balanced ? 1 : 0),
                                (i == 1 ? -1 : 0) + (statusChangeType == Defs.ENEMY_STATUS_CHANGE_TYPE.Offensive ? 1 : 0),
                                (i == 2 ? -1 : 0) + (statusChangeType == Defs.ENEMY_STATUS_CHANGE_TYPE.Defensive ? 1 : 0)
                            );
                    }
                    // 50~59の10%
                    else if (valueStatusChange < 60)
                    {
                        // The 10 percent branch doubles both the penalty and the bonus of the
                        // branch above.
                        statusDatas[i]
                            = GetStatusData(
                                statusChangeParameter,                     //確定部分
                                (int)statusChangeType,
                                (i == 0 ? -2 : 0) + (statusChangeType == Defs.ENEMY_STATUS_CHANGE_TYPE.Balanced ? 2 : 0),
                                (i == 1 ? -2 : 0) + (statusChangeType == Defs.ENEMY_STATUS_CHANGE_TYPE.Offensive ? 2 : 0),
                                (i == 2 ? -2 : 0) + (statusChangeType == Defs.ENEMY_STATUS_CHANGE_TYPE.Defensive ? 2 : 0)
                            );
                    }
                    // 60~100 何も無し 
                }
            }

            // Each stat rolls on its own and can overwrite an earlier reroll; several choices can
            // turn Rare at once.
            bool rareIn = false;
            for (int i = 0; i < 3; i++)
            {
                if (CheckRare(rarity, i == (int)statusChangeType))
                {
                    // A rare choice is that stat's base value plus twice its additional value.
                    statusDatas[i] = GetStatusData(statusChangeParameter, i, i == 0 ? 2 : 0, i == 1 ? 2 : 0, i == 2 ? 2 : 0);
                    rarities[i] = Defs.RARITY.Rare;
                    rareIn = true;
                }
            }

            // レアは必ず追加 レア無し
            //　前回数よりも増えていかない場合　努力値追加
            if (rank > basicRank && !rareIn)
            {
                // When no rare was rolled and rank is above basicRank, one random stat gets the
                // same doubled value and is marked Rare.
                int valueDoryokuti = Random.Range(0, 3);
                statusDatas[valueDoryokuti]
                    = GetStatusData(statusChangeParameter,                     //確定部分
                        valueDoryokuti, //何を上げるか, 0 HP, 1 ATK, 2 DEF
                        valueDoryokuti == 0 ? 2 : 0,
                        valueDoryokuti == 1 ? 2 : 0,
                        valueDoryokuti == 2 ? 2 : 0
                    );
                rarities[valueDoryokuti] = Defs.RARITY.Rare;

            }


        }

        // Needs PlayerManager on the "Managers" object to read the player's relics.
        Player player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();

        if (player.CharacterRelics.Exists(x => x.GetID() == (int)Defs.RELICS.warrior))
        {
            // With the warrior relic, 30 percent of the time each of the three choices separately
            // gets +3 HPMax, +1 ATK or +1 DEF, even when the type is Balanced or rank is 1.
            int value = Random.Range(0, 100);
            // 割合を変える
            if (value < 30)
            {
                for (int i = 0; i < 3; i++)
                {
                    value = Random.Range(0, 3);
                    switch (value)
                    {
                        case 0: statusDatas[i].HPMax += 3; break;
                        case 1: statusDatas[i].ATK += 1; break;
                        case 2: statusDatas[i].DEF += 1; break;
                        default: break;
                    }
                }
            }
        }


        List<PlayerObj> playerObjs = new List<PlayerObj> { };
        for (int i = 0; i < 3; i++)
        {
            // The second StatusData field is rebuilt as 0 for every choice before it is wrapped.
            StatusData data = new StatusData(
                    statusDatas[i].HPMax,
                    0,
                    statusDatas[i].ATK,
                    statusDatas[i].DEF
                );
            playerObjs.Add((new StatusChange(data, 0, rarities[i])));
        }
        return playerObjs;
    }
}
