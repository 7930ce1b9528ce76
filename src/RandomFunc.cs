/*
 * Static helpers for the game's random outcomes: shifting a base rank for enemies and loot,
 * picking event types, rolling money drops, and drawing skills, items, equips and relics. Each
 * single-object draw loads its table with Resources.Load, filters by rank and rarity, and picks
 * one entry with a rarity-weighted roll; if a rank has no entries it retries one rank lower, and
 * relic draws fall back to equips. The batch methods draw twice the requested count, drop
 * duplicate names and return at most the requested number. Relic-related draws need a GameObject
 * named Managers that carries a PlayerManager.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System;


public class RandomFunc
{
    //出現候補の敵を取得
    //baseRank±一定ばらつきの値が返る
    public static int GetRandomRankEnemy(int baseRank)
    {
        // A base rank of 1 skips the roll and always yields 1.
        if (baseRank == 1) return baseRank;

        int rand = UnityEngine.Random.Range(0, 100);

        // rand is 0–99: 0–4 (5%) gives baseRank+1, 5–79 (75%) keeps it, 80–94 (15%) gives
        // baseRank−1 and 95–99 (5%) gives baseRank−2, each floored at 1; for baseRank 2 the −2
        // case yields 1, not 0.
        if (rand < 5) return Mathf.Max(1, baseRank + 1);
        if (rand < 80) return Mathf.Max(1, baseRank);
        if (rand < 95) return Mathf.Max(1, baseRank - 1);
        return Mathf.Max(1, baseRank - 2);
    }

    public static int GetRandomRankItem(int baseRank)
    {
        int rand = UnityEngine.Random.Range(0, 100);

        // 0–19 (20%) raises the rank by one, 81–99 (19%) lowers it by one with a floor of 1, and
        // 20–80 (61%) leaves it unchanged.
        if (rand < 20) baseRank = Mathf.Max(1, baseRank + 1);
        else if (rand > 80) baseRank = Mathf.Max(1, baseRank - 1);

        return baseRank;
    }

    public static int GetRandomRankItemGood(int baseRank)
    {
        int rand = UnityEngine.Random.Range(0, 100);

        // Only ever raises the rank: 0–39 (40%) gives baseRank+1, and otherwise the input comes
        // back unchanged.
        if (rand < 40) baseRank = Mathf.Max(1, baseRank + 1);

        return baseRank;
    }

    /// <summary>
    /// Pairs a reward kind with a rarity, both rolled when the constructor runs.
    /// </summary>
    struct ActivatedReward
    {
        public Defs.REWARD_TYPE rewardType;
        public Defs.RARITY rewardRarity;

        //ランダムで決定する
        public ActivatedReward(bool dummy = false)
        {
            // Random.Range(0,100) > REWARD_ITEM_RATE (20) gives a skill 79% of the time and an item 21%.
            rewardType = UnityEngine.Random.Range(0, 100) > Defs.REWARD_ITEM_RATE ? Defs.REWARD_TYPE.Skill : Defs.REWARD_TYPE.Item;

            // Rarity is a weighted roll over the Common, UnCommon and Rare weights: rand below the
            // Common weight picks Common, below Common+UnCommon picks UnCommon, and anything else
            // picks Rare. With weights 60, 30 and 10, rand 75 gives UnCommon and rand 95 gives
            // Rare. Special is never produced here.
            int rand = UnityEngine.Random.Range(0, GetRarityRatio(Defs.RARITY.Common) + GetRarityRatio(Defs.RARITY.UnCommon) + GetRarityRatio(Defs.RARITY.Rare));
            if (rand < GetRarityRatio(Defs.RARITY.Common)) rewardRarity = Defs.RARITY.Common;
            else if (rand < GetRarityRatio(Defs.RARITY.Common) + GetRarityRatio(Defs.RARITY.UnCommon)) rewardRarity = Defs.RARITY.UnCommon;
            else rewardRarity = Defs.RARITY.Rare;
        }
    }


    //それぞれの出現確率を取得
    public static int GetRarityRatio(Defs.RARITY rarity)
    {
        // Weight used by the ordinary weighted draws; any rarity other than Common, UnCommon or
        // Rare, Special included, weighs 0.
        if (rarity == Defs.RARITY.Common) return Defs.RARITY_COMMON_RATIO;
        else if (rarity == Defs.RARITY.UnCommon) return Defs.RARITY_UNCOMMON_RATIO;
        else if (rarity == Defs.RARITY.Rare) return Defs.RARITY_RARE_RATIO;
        else return 0;
    }

    //それぞれの出現確率を取得
    public static int GetRarityRatioRelic(Defs.RARITY rarity)
    {
        // Same mapping, but with the relic-specific weights that GetRandomRelic uses.
        if (rarity == Defs.RARITY.Common) return Defs.RARITY_RELIC_COMMON_RATIO;
        else if (rarity == Defs.RARITY.UnCommon) return Defs.RARITY_RELIC_UNCOMMON_RATIO;
        else if (rarity == Defs.RARITY.Rare) return Defs.RARITY_RELIC_RARE_RATIO;
        else return 0;
    }

    public static int GetRareTableRatio(Defs.RARITY rarity)
    {
        // Unlike the two weight lookups above, Special and any other unlisted rarity map to a
        // percentage of their own rather than to 0.
        if (rarity == Defs.RARITY.Common) return Defs.RARITY_RARE_TABLE_PERCENTAGE_COMMON;
        else if (rarity == Defs.RARITY.UnCommon) return Defs.RARITY_RARE_TABLE_PERCENTAGE_UNCOMMON;
        else if (rarity == Defs.RARITY.Rare) return Defs.RARITY_RARE_TABLE_PERCENTAGE_RARE;
        else return Defs.RARITY_RARE_TABLE_PERCENTAGE_SPECIAL;
    }



    //ランダムイベントの内容を決定
    public static Defs.RANDOM_EVENT_ID GetRandomEventID()
    {
        // 0–29 (30%) yields Heal and 30–99 (70%) yields Random.
        int rand = UnityEngine.Random.Range(0, 100);
        if (rand < 30) return Defs.RANDOM_EVENT_ID.Heal;

        return Defs.RANDOM_EVENT_ID.Random;
    }



    //ドロップ金額を決定
    public static int GetMoneyDropOnEnemy(int enemyRank, Defs.RARITY enemyRarity)
    {
        // Money scales as 10 × rank, and Range(int, int) excludes its upper bound. For rank 3
        // (BasicMoney 30): Common drops 1–29, UnCommon 16–44, Rare 31–59, and Special always
        // exactly 60 because Max is Min + 1.
        int BasicMoney = 10 * enemyRank;

        var Min = 1;
        var Max = BasicMoney;

        if (enemyRarity == Defs.RARITY.UnCommon)
        {
            Min += BasicMoney / 2;
            Max += BasicMoney / 2;
        }
        else if (enemyRarity == Defs.RARITY.Rare)
        {
            Min += BasicMoney;
            Max += BasicMoney;
        }
        else if (enemyRarity == Defs.RARITY.Special)
        {
            Min = BasicMoney * 2;
            Max = BasicMoney * 2 + 1;
        }

        return UnityEngine.Random.Range(Min, Max);
    }


    //スキルまたはアイテムの報酬を特定の階層で取得する
    public static List<PlayerObj> GetRewardActivated(int rank)
    {
        // Returns a one-element list, or throws if no entry is found down to rank 1.
        List<PlayerObj> returnValue = new List<PlayerObj>();

        // Calling new ActivatedReward() on a struct runs the default constructor and skips the
        // roll, so an argument must be passed; its value is ignored.
        ActivatedReward reward = new ActivatedReward(true);

        // 0–9 (10%) raises the rank by one with no upper check, 91–99 (9%) lowers it by one with a
        // floor of 1, and 10–90 leaves it unchanged.
        int randResult = UnityEngine.Random.Range(0, 100);
        if (randResult < 10) rank++;
        else if (randResult > 90) rank = Mathf.Max(1, rank - 1);

        if (reward.rewardType == Defs.REWARD_TYPE.Item)
            returnValue.Add(GetRandomItem(rank));
        else
            returnValue.Add(GetRandomSkill(rank));


        return returnValue;
    }




    private class RandomCandidatePlayerObjs
    {
        List<PlayerObj> playerObjs = new List<PlayerObj>();
    }



    //RandomRequestでランダム(か決まった個数)のアイテム/装備を返す
    public static List<PlayerObj> GetRandomObj(int rank, int num, bool fromTreasure)
    {
        // Drawing num×2 candidates leaves room for the name duplicates removed below, so num
        // distinct objects are still likely.
        List<PlayerObj> candidate = new List<PlayerObj>();

        for(int i = 0; i < num * 2; i++)
        {
            int r = GetRandomRankItem(rank);
            int rand = UnityEngine.Random.Range(0, 100);

            // Looked up on every pass; it needs a GameObject named Managers that carries a
            // PlayerManager.
            var playerManager = GameObject.Find("Managers").GetComponent<PlayerManager>();

            var player = playerManager.GetPlayer();
            // Owning the TreasureBox relic, matched by ID, changes two of the odds below.
            bool hasTreasureBoxRelic = player.CharacterRelics.Exists(x => x.GetID() == (int)Defs.RELICS.TreasureBox);
           
            // With the relic, a treasure draw raises this candidate's rank by one 75% of the time
            // (rand 0–74), on top of the GetRandomRankItem shift.
            if (fromTreasure && hasTreasureBoxRelic && rand < 75)
            {
                //宝箱からの取得でTreasureBoxがあるなら確率でアイテムのランクが上昇する
                r++;
            }

            // A fresh roll picks the kind: relic on 0–4 (0–14 with TreasureBox), skill up to 44,
            // item on 45–64 (20%) and equip on 65–99 (35%). Skills therefore get 40% normally and
            // 30% with the relic.
            rand = UnityEngine.Random.Range(0, 100);

            //レリック排出率
            if (rand < 5 || (rand < 15 && hasTreasureBoxRelic))
            {
                // Outside treasure draws the relic slot adds nothing, so that pass gives one
                // candidate fewer.
                if(fromTreasure)
                    candidate.Add(GetRandomRelic(r));
            }
            //スキル排出率
            else if (rand < 45)
                candidate.Add(GetRandomSkill(r));
            //アイテム排出率
            else if (rand < 65)
                candidate.Add(GetRandomItem(r));
            //装備排出率
            else
                candidate.Add(GetRandomEquip(r));
        }

        //ダブり削除
        var candidatesActual = candidate.GroupBy(x => x.GetName())
            .Select(x => x.First()).ToList();

        // GroupBy keeps groups in order of first appearance, so the first draw of each name
        // survives. The result holds min(num, distinct names) objects, which can be fewer than
        // num, and is empty when num is 0.
        return candidatesActual.GetRange(0, Mathf.Min(num, candidatesActual.Count));
    }


    //RandomRequestでランダム(か決まった個数)のアイテム/装備を返す
    public static List<PlayerObj> GetRandomObjGood(int rank, int num)
    {
        // Same scheme as GetRandomObj with richer odds: the rank shift only goes up, and the kinds
        // are skill 0–29 (30%), item 30–44 (15%), equip 45–79 (35%) and relic 80–99 (20%).
        List<PlayerObj> candidate = new List<PlayerObj>();

        for (int i = 0; i < num * 2; i++)
        {
            int r = GetRandomRankItemGood(rank);
            int rand = UnityEngine.Random.Range(0, 100);

            if (rand < 30)
                candidate.Add(GetRandomSkill(r));
            else if (rand < 45)
                candidate.Add(GetRandomItem(r));
            else if (rand < 80)
                candidate.Add(GetRandomEquip(r));
            else
                candidate.Add(GetRandomRelic(r));
        }

        //ダブり削除
        var candidatesActual = candidate.GroupBy(x => x.GetName())
            .Select(x => x.First()).ToList();

        return candidatesActual.GetRange(0, Mathf.Min(num, candidatesActual.Count));
    }

    //RandomRequestでランダム(か決まった個数)のアイテム/装備を返す
    public static List<PlayerObj> GetRandomObjGreat(int rank, int num)
    {
        List<PlayerObj> candidate = new List<PlayerObj>();

        for (int i = 0; i < num * 2; i++)
        {
            // Draws only equips or relics, 50% each, with the upward-only rank shift.
            int r = GetRandomRankItemGood(rank);
            int rand = UnityEngine.Random.Range(0, 100);

            if (rand < 50)
                candidate.Add(GetRandomEquip(r));
            else
                candidate.Add(GetRandomRelic(r));
        }

        //ダブり削除
        var candidatesActual = candidate.GroupBy(x => x.GetName())
            .Select(x => x.First()).ToList();

        return candidatesActual.GetRange(0, Mathf.Min(num, candidatesActual.Count));
    }



    //ランダムなアイテムを取得する
    public static PlayerObj GetRandomItem(int rank)
    {
        // Loads the ItemData asset from a Resources folder on every call.
        var Infos = Resources.Load<ItemData>("ItemData");

        // Only exact rank matches qualify, and Special-rarity entries are left out.
        var candidate = Infos.ItemParameterList.FindAll(x => x.Rank == rank && x.Rarity != Defs.RARITY.Special).ToList();
        if (candidate.Count == 0)
        {
            Debug.Log("Rank " + rank + " item not found.");

            // An empty rank steps down one rank at a time; reaching rank 1, or any input of 1 or
            // less, with nothing found throws InputWrongException.
            if (rank <= 1)
                throw new InputWrongException();

            return GetRandomItem(rank - 1);
        }

        // Weighted pick: sum each candidate's rarity weight, roll in [0, total), then subtract the
        // weights in list order until the roll goes negative. With weights 3 and 1 (total 4), a
        // roll of 3 leaves 0 after the first and −1 after the second, so the second is chosen.
        int totalItemRarityRatio = 0;
        foreach (var item in candidate)
            totalItemRarityRatio += GetRarityRatio(item.Rarity);

        int rand = UnityEngine.Random.Range(0, totalItemRarityRatio);

        //下式に当てはまるアイテムを取得
        foreach (var x in candidate)
        {
            // If every weight is 0 the roll never goes negative, and the loop ends at the throw.
            rand -= GetRarityRatio(x.Rarity);
            if (rand < 0)
                return new Item(x);
        }

        //ここに入った場合該当するアイテムなし
        throw new InputWrongException();
    }

    public static List<PlayerObj> GetRandomSkills(int rank, int num)
    {
        List<PlayerObj> candidate = new List<PlayerObj>();

        // Skill-only version: num×2 skill draws with shifted ranks, deduplicated by name and cut
        // to at most num.
        for (int i = 0; i < num * 2; i++)
        {
            int r = GetRandomRankItem(rank);
            candidate.Add(GetRandomSkill(r));
        }


        //ダブり削除
        var candidatesActual = candidate.GroupBy(x => x.GetName())
            .Select(x => x.First()).ToList();

        return candidatesActual.GetRange(0, Mathf.Min(num, candidatesActual.Count));
    }


    //ランダムなスキルを取得する
    public static PlayerObj GetRandomSkill(int rank)
    {
        // Works like GetRandomItem over SkillData, returning a Skill, with the same rank fallback
        // and weighted pick.
        var Infos = Resources.Load<SkillData>("SkillData");

        var candidate = Infos.SkillParameterList.FindAll(x => x.Rank == rank && x.Rarity != Defs.RARITY.Special).ToList();
        if (candidate.Count == 0)
        {
            Debug.Log("Rank " + rank + " skill not found.");

            if (rank <= 1)
                throw new InputWrongException();

            return GetRandomSkill(rank - 1);
        }

        int totalRarityRatio = 0;
        foreach (var item in candidate)
            totalRarityRatio += GetRarityRatio(item.Rarity);

        int rand = UnityEngine.Random.Range(0, totalRarityRatio);

        //下式に当てはまるアイテムを取得
        foreach (var x in candidate)
        {
            rand -= GetRarityRatio(x.Rarity);
            if (rand < 0)
                return new Skill(x);
        }

        //ここに入った場合該当するアイテムなし
        throw new InputWrongException();
    }


    //ランダムな装備を取得する
    public static PlayerObj GetRandomEquip(int rank)
    {
        // Works like GetRandomItem over EquipData, returning an Equip, with the same rank fallback
        // and weighted pick.
        var Infos = Resources.Load<EquipData>("EquipData");

        var candidate = Infos.EquipParameterList.FindAll(x => x.Rank == rank && x.Rarity != Defs.RARITY.Special).ToList();
        if (candidate.Count == 0)
        {
            Debug.Log("Rank " + rank + " equip not found.");

            if (rank <= 1)
                throw new InputWrongException();

            return GetRandomEquip(rank - 1);
        }

        int totalRarityRatio = 0;
        foreach (var item in candidate)
            totalRarityRatio += GetRarityRatio(item.Rarity);

        int rand = UnityEngine.Random.Range(0, totalRarityRatio);

        //下式に当てはまるアイテムを取得
        foreach (var x in candidate)
        {
            rand -= GetRarityRatio(x.Rarity);
            if (rand < 0)
                return new Equip(x);
        }

        //ここに入った場合該当するアイテムなし
        throw new InputWrongException();
    }

    /// <summary>
    /// A relic qualifies only if it is not Special and the player owns no relic with the same ID,
    /// so a draw never repeats an owned relic.
    /// </summary>
    private static bool IsAvailableRelic(Player player, RelicParameter relic)
    {
        if (relic.Rarity == Defs.RARITY.Special) return false;
        if (player.CharacterRelics.Exists(rel => rel.GetID() == (int)relic.ID)) return false;

        return true;
    }


    //ランダムなレリックを取得する
    public static PlayerObj GetRandomRelic(int rank)
    {
        var Infos = Resources.Load<RelicData>("RelicData");
        var player = GameObject.Find("Managers").GetComponent<PlayerManager>().GetPlayer();

        // Rank plays no part in choosing a relic; only rarity and ownership filter the list.
        var candidate = Infos.RelicParameterList.FindAll(x => IsAvailableRelic(player, x)).ToList();
        // Once every non-Special relic is owned, the draw becomes an equip of the given rank.
        if (candidate.Count == 0)
        {
            //見つからない場合装備からとってくる
            return GetRandomEquip(rank);
        }

        // Same subtract-until-negative pick as GetRandomItem, but with the relic weight table.
        int total = 0;
        foreach (var item in candidate)
            total += GetRarityRatioRelic(item.Rarity);

        int rand = UnityEngine.Random.Range(0, total);

        //下式に当てはまるアイテムを取得
        foreach (var x in candidate)
        {
            rand -= GetRarityRatioRelic(x.Rarity);
            if (rand < 0)
                return new Relic(x);
        }

        //ここに入った場合該当するアイテムなし
        throw new InputWrongException();
    }


    //固定値の100で割った値を取得
    public static int GetFixedPercentValue(int value)
    {
        //0はそのまま
        if (value == 0) return 0;
        //正の数の場合
        if (value > 0) return Mathf.Max(1, (value + 50) / 100);
        //負の数の場合
        else return Mathf.Min(-1, (value - 50) / 100);
    }
}
