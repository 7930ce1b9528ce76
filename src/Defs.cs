/*
 * Holds game-wide constants, enumerations and fixed groupings that the other classes read, plus
 * one helper that halves an object's price to get its sell value. The constants cover player
 * limits and starting stats, how many choices dungeon paths, rewards, treasure chests and shops
 * offer, rarity lottery ratios and resistance percentages. BUFF, DEBUFF, BAD_STATUS and
 * GOOD_STATUS sort EFFECTS members into groups, and ATTACK_MOTION and ON_SELF_MOTION do the same
 * for BATTLE_MOTION. Several enums are cast to or from int elsewhere (ENEMY_STATUS_CHANGE_TYPE,
 * RELICS, STACK_NAME), so the order of their members is part of their meaning.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Defs
{
    // -- プレイヤー制限
    public const int PLAYER_EQUIP_MAX = 2;
    public const int PLAYER_ITEM_MAX = 2;
    public const int PLAYER_SKILL_MAX = 4;
    public const int PLAYER_RELIC_MAX = 24;
    public const int PLAYER_HP_START = 20;
    public const int PLAYER_ATK_START = 5;
    public const int PLAYER_DEF_START = 1;

    // -- ダンジョン選択肢
    public const int DUNGEON_CHOICE_NUM = 2;
    /// <summary>
    /// DungeonNextData uses DUNGEON_CHOICE_NUM (2) as the last index of its three-slot array and
    /// this value (3) as the number of slots it trims, so both must stay within that array's length
    /// of 3.
    /// </summary>
    public const int DUNGEON_SHOW_FUTURE = 3;

    //　報酬選択肢
    public const int REWARD_CHOICE_NUM = 3;
    /// <summary>
    /// Percentage out of 100.
    /// </summary>
    public const int REWARD_ITEM_RATE = 20; //百分パーセント
    //　宝箱中身
    public const int TREASURE_OBJ_NUM = 3;
    //　ショップ中身
    public const int SHOP_OBJ_NUM = 6;
    public const int SLIP_RATIO = 10;
    public const int TIME_SHORT_PUSH = 20;

    //レア度　抽選割合
    public const int RARITY_COMMON_RATIO = 10;
    public const int RARITY_UNCOMMON_RATIO = 5;
    public const int RARITY_RARE_RATIO = 1;
    public const int RARITY_RELIC_COMMON_RATIO = 7;
    public const int RARITY_RELIC_UNCOMMON_RATIO = 5;
    public const int RARITY_RELIC_RARE_RATIO = 3;
    //　屈指のレア度での抽選テーブルでの割合
    public const int RARITY_RARE_TABLE_PERCENTAGE_COMMON = 10;
    public const int RARITY_RARE_TABLE_PERCENTAGE_UNCOMMON = 30;
    public const int RARITY_RARE_TABLE_PERCENTAGE_RARE = 50;
    public const int RARITY_RARE_TABLE_PERCENTAGE_SPECIAL = 50;
    //　-免疫
    public const int REGIST_IMMUNE_PERCENTAGE = 0;
    /// <summary>
    /// These four percentages pair by name with the REGIST_STRENGTH members Immune, Strong, Middle
    /// and Weak.
    /// </summary>
    public const int REGIST_STRONG_PERCENTAGE = 50;
    public const int REGIST_MIDDLE_PERCENTAGE = 100;
    public const int REGIST_WEAK_PERCENTAGE = 200;
    public const int REGIST_BASE = 128;


    /// <summary>
    /// DungeonCreater.CreateEventEnemy checks for normal and passes the result to
    /// EnemyManager.GetRandomEnemy as a flag.
    /// </summary>
    public enum DIFFICULTY_TYPE
    {
        normal, hard
    }
    /// <summary>
    /// The trailing number counts the members on that line, so NONE comes after the five elements
    /// and has the value 5.
    /// </summary>
    public enum ELEMENTS
    {
        FIRE, ICE, THUNDER, CURSE, PENETRATION,      // 4
        NONE,
    }

    /// <summary>
    /// RewardFunc.CheckRare gives each member its own chance of a rare upgrade; Special gets a flat
    /// 75 percent.
    /// </summary>
    public enum RARITY
    {
        Common,     // ノーマルレア度
        UnCommon,     // アンコモンレア度
        Rare,     // レアレア度
        Special,     // スペシャルレア度 負ける確率にしか表れない
    }

    public enum REGIST_STRENGTH
    {
        Immune, Strong, Middle, Weak
    }

    // ステータスの変化をリストにして可変長配列にする。
    public enum EFFECTS
    {
        /// <summary>
        /// The trailing numbers in this enum are running member counts, not values, so a member's
        /// int value is one less than its count; for example Stack is 29 and none is 44.
        /// </summary>
        attackUp, attackDown, defenceUp, defenceDown, // 4
        attackUpRatio, attackDownRatio, defenceUpRatio, defenceDownRatio, // 8

        //異常状態
        silence, paralyze, poison, // 11
        darkness, onHitFire, onHitIce,   // 14
        onHitThunder, dodgeUp, drain,   // 17
        HPGain, //18
        registFire, registIce, registThunder, // 21

        //その他
        damage, death, immortal, registCurse, //25
        resetBuffs, resetGoodStatus, resetDebuffs, resetBadStatus, //29
        Stack, //30

        //State
        BlockDebuffs, BlockBadStatus, //32
        Strength, //33
        Adversity, //34
        DefPosture, //35
        HPGainRatio, //36
        Topple, //37
        Stun, //38
        RemoveStack,//39

        DarkLordAura, //40
        weakenFire, weakenIce, weakenThunder, weakenCurse, //名称基づくと弱点属性なので注意//44
        none, //45
    };

    /// <summary>
    /// Holds only the four stat-lowering members; ailments such as poison are grouped separately in
    /// BAD_STATUS.
    /// </summary>
    public static readonly List<EFFECTS> DEBUFF = new List<EFFECTS>{
        EFFECTS.attackDown, EFFECTS.attackDownRatio,
        EFFECTS.defenceDown, EFFECTS.defenceDownRatio,
    };

    public static readonly List<EFFECTS> BUFF = new List<EFFECTS>{
        EFFECTS.attackUp, EFFECTS.attackUpRatio,
        EFFECTS.defenceUp, EFFECTS.defenceUpRatio,
    };

    /// <summary>
    /// Includes death and Topple alongside the classic ailments, but not Stun.
    /// </summary>
    public static readonly List<EFFECTS> BAD_STATUS = new List<EFFECTS>{
        EFFECTS.poison, EFFECTS.paralyze, EFFECTS.silence,
        EFFECTS.darkness,EFFECTS.death, EFFECTS.Topple,
    };

    /// <summary>
    /// Mixes lasting effects such as drain and immortal with the State members BlockDebuffs,
    /// BlockBadStatus and Strength.
    /// </summary>
    public static readonly List<EFFECTS> GOOD_STATUS = new List<EFFECTS>{
        EFFECTS.drain, EFFECTS.immortal, EFFECTS.registThunder,
        EFFECTS.BlockDebuffs, EFFECTS.BlockBadStatus ,EFFECTS.Strength
    };

    public enum ITEMS
    {
        Potion, Molotov, Mushroom, Cookie,
        PowerfulX, NutsOfLife, Barrier, Flashban,
        ClockOfJinn,
        dictionary, sage_juice
    }

    /// <summary>
    /// Unlike EFFECTS, the trailing numbers here are the value of the last member on each line:
    /// Slime is 0, FireElemental 3, and Mimic 48.
    /// </summary>
    public enum ENEMYS
    {
        Slime, Warm, WaterElemental, FireElemental, // 3
        Imp, Golem, Goblin, RedSlime, // 7
        Ork, Gargoyle, ThunderElemental, DragonPuppy, // 11
        Drake, Ogre, Salamander, FloatingEye, // 15
        Monk, GhostKnight, HobbGoblin, MantisLord, // 19
        DeathAngel, Chariot, Mage, Automata, // 23
        Mandrake, Turtos, Zombie, Gemini,  // 27
        Necromancer, DarkHero, GiantSkellton, GateKeeper, // 31
        Leosura, CountDevil, Hydra, Chimaeros, // 35
        Beelzebub, Dragon, Goldrake, Blizzard, // 39
        Murdelephant, DimensionEvil, Steelscale,DeVDoolla, // 43
        DaMoul, Kirin, DeathWurm, Shenlong, Mimic, //48 End
    }

    /// <summary>
    /// DungeonEventRandom.DoEvent has a case for each member, and DungeonCreater uses Infomation
    /// directly for the information floor.
    /// </summary>
    public enum RANDOM_EVENT_ID
    {
        Heal, Random, Infomation
    }

    /// <summary>
    /// The trailing numbers are running counts, so warrior is 24. RewardFunc finds the warrior
    /// relic by comparing GetID() with (int)RELICS.warrior, so reordering members changes which
    /// relic matches.
    /// </summary>
    public enum RELICS
    {
        attackUp, defenceUp, hpUp, attackUpRate,          // 4
        defenceUpRate, getSale, afterBattleRegan, fireRegist,     // 8
        iceRegist, thunderRegist, curseRegist, paralyzeRegist,    // 12
        silenceRegist, poisonRegist, darknessRegist,              // 15
        phoenix, pinch_elementRegist, three_attackUp, pinch_attackUp, //19
        hpMax_defenceUp, debuff_attackUp, buffPlusOneTurn, debuffMinusOneTurn,//23
        //Event
        cursed_skull,//24
        //Job
        warrior, rogue, priest, //27
        TreasureBox, //28
    }

    /// <summary>
    /// StackData converts an int id into this enum; Bone is 1, and 0 has no correction table.
    /// </summary>
    public enum STACK_NAME
    {
        ReservedForTest = 0,//予約済/Test用
        Bone,
    }

    public enum REWARD_TYPE
    {
        Item, Skill
    }

    public enum JOB_TYPE
    {
        warrior, rogue, priest, tourist
    }
    public enum EVENT_FLAG
    {
        cursed_skull, unbushed, know_boss_info, // 2
    }

    /// <summary>
    /// RewardFunc casts this enum to int and compares it with stat indexes 0 HP, 1 ATK, 2 DEF. That
    /// pairs Balanced with HP, Offensive with ATK and Defensive with DEF, while None (3) matches no
    /// stat.
    /// </summary>
    public enum ENEMY_STATUS_CHANGE_TYPE
    {
        Balanced, Offensive, Defensive, None,
    }


    /// <summary>
    /// Every member has an explicit value, so members can be inserted without shifting the numbers
    /// already in use.
    /// </summary>
    public enum ATTACKS
    {
        Standard = 0,
        Powerful = 1,
        Fireball = 2,
        Spark = 3,
        Icebolt = 4,
        Dissolve = 5,
        Roar = 6,
        Encourage = 7,

        FireSlash = 8,//初級スキル
        Paralyze = 9,//初級スキル
        SilenceAttack = 10,//中級スキル
        Poison = 11,//中級スキル
        Heal = 12,//初級スキル
        Barrier = 13,//初級スキル
        DivinePunishment = 14,//中級スキル

        BattleCry = 15,//中級スキル
        ShieldCharge = 16,//仕様がかわった中級防御スキル
        Holler = 17,//仕様がかわった中級防御スキル
        Smash = 18,//中級スキル
        UltimatePower = 19,//中級スキル
        Prank = 20,//中級スキル
        Sharpen = 21,//中級スキル
        DeathBolt = 22,//中級スキル
        Charge = 23,//中級スキル
        GhastyWind = 24,//中級スキル
        Explosion = 25,//中級スキル
        NoAction = 26,//中級スキル
        Drain = 27,//中級スキル
        PoisonMist = 28,//中級スキル
        DeathShout = 29,//中級スキル
        Rooting = 30,//中級スキル
        Harden = 31,//中級スキル
        FireBreath = 32,//中級スキル
        ClawAttack = 33,//中級スキル
        DoubleUp = 34,//中級スキル
        ChangeType = 35,//中級スキル
        ThunderBolt = 36,//中級スキル
        Immortalize = 37,
        BloodMagic = 38,
        BlackCurse = 39,
        DeathMark = 40,

        SwordOfOath = 41,//イベント、スキル
        HeroesAura = 42,//イベント、スキル
        HeroesThunder = 43,//イベント、スキル

        Reassemble = 44,//イベント、スキル
        HoneHoneDance = 45,//イベント、スキル

        BoneAttack = 46,//中級スキル
        SkullAttack = 47,//中級スキル
        GhastyStorm = 48,//仕様がかわった中級スキル
        CurseOfHell = 49,//ザガンの地獄文
        PowUpLeo = 50,

        DrainSoul = 51,
        Cleave = 52,

        Chaos = 53,//行動スキップ
        Mirrage = 54,//攻撃をかわす
        Concentration = 55,//強化状態で攻撃。パラメータ上昇率はもとに戻った後の割合に依存。
        MagicAttack = 56,//デバフ状態で攻撃。防御デバフ効果、デバフが複数ついてるほど割合上がる
        BreathFire = 57,//特定条件での攻撃。防御スタック要求/イベント固有
        BreathIce = 58,//特定条件での攻撃。攻撃スタック要求/イベント固有
        BreathThunder = 59,//特定条件での攻撃。活性状態か自身が強化状態に依存/イベント固有
        ParalizeEye = 60,//攻撃待機を麻痺状態にする/イベント固有

        CrawStrong = 61,//イベント固有
        PoisonFang = 62,//中級スキル
        CurseOfFly = 63,//呪い付与系統
        Aymur = 64,
        Yagrush = 65,
        DeathRoar = 66,//ｵｰﾗｲﾑ
        HellFire = 67,
        Dance = 68,
        GetSerious = 69,
        IcyPenetrate = 70,//《Icebolt＋パワーアップ（自身の）》

        Stomping = 71,//特定条件での攻撃
        GroundBeat = 72,//登場時に発動
        DimensionalWarp = 73,//HPが1/2消費してHP20%&DEFアップ
        DimensionalBurst = 74,//特殊条件（HPが1/4未満の場合発動可能）で発動
        AtkUpDefDown = 75,//強化状態→弱体状態にする

        //#デミエンペーン領域
        //#状態ごとに攻撃を分けている
        DemiGodBuff = 76,
        DemiGodDebuff = 77,
        DemiGodAttack = 78,
        DemiGodLaugh = 79,
        DemiGodFinal = 80,
        //#
        DarkLordAura1 = 81,
        DarkLordFlame = 82,//初・中級スキル : 『RATK*バフ+RATK*RateBuff』
        DarkLordice = 83,//初・中級スキル : 『RATK*バフ+RATK*RateBuff』
        DarkLordThunder = 84,//初・中級スキル : 『RATK*バフ+RATK*RateBuff』
        DarkLoadHeal = 85,//初・中級スキル
        DarkLordDebuff1 = 86,//武器デバフとデフーフ
        DarkLordDebuff2 = 87,//本体デバフとデフーフ
        DarkLordPunch = 88,//アタック
        DarkLordAura2 = 89,
        DarkLordLaughter = 90,//笑う
        KirinThunder = 91,//キリン神用、敵の強化、自軍の弱体を解除→自身にデバフ
        KirinMark = 92,//キリン神用、自身の強化→自軍にdrain
        KirinFlash = 93,//キリン神用、自身の弱体解除→heal
        Bite = 94, //ワームの攻撃、ブレスを防ぐと問答無用で発動、PowerUp状態に発動できる特化仕様
        WurmPoison = 95, //ワームのブレス攻撃
        WurmDesolve = 96 //ワームのブレス攻撃

    };

    public enum SKILL_ATTACK_REF_ABILITY
    {
        standard_atk = 0, standard_def = 1,
    }

    public enum ATTACK_NERF_TYPE
    {
        none = 0, decrease_power_30 = 1, delete_penetration = 2
    }

    public enum BATTLE_MOTION
    {
        slash,
        buff,
        debuff,
        heal,
        poison_attack,
        poison_buff,
        fire,
        ice,
        thunder,
        curse,
        blow,
        ult,
        none
    }

    /// <summary>
    /// Lists the motions that strike the opponent: every member except buff, debuff, heal,
    /// poison_buff and none.
    /// </summary>
    public static readonly List<BATTLE_MOTION> ATTACK_MOTION = new List<BATTLE_MOTION>
    {
        BATTLE_MOTION.slash,
        BATTLE_MOTION.poison_attack,
        BATTLE_MOTION.fire,
        BATTLE_MOTION.ice,
        BATTLE_MOTION.thunder,
        BATTLE_MOTION.curse,
        BATTLE_MOTION.blow,
        BATTLE_MOTION.ult
    };

    /// <summary>
    /// Holds only buff and heal; debuff and poison_buff appear in neither motion list.
    /// </summary>
    public static readonly List<BATTLE_MOTION> ON_SELF_MOTION = new List<BATTLE_MOTION>
    {
        BATTLE_MOTION.buff,
        BATTLE_MOTION.heal,
    };

    public enum ENEMY_NERF_TYPE
    {
        none = 0, decrease_attack_20 = 1, decrease_defence_50 = 2,
        decrease_balanced_20 = 3, delete = 4,
        decrese_defence_30 = 5
    }

    public enum DAMAGE_TYPE
    {
        normal = 0, poison = 1, death = 2, gameEvent = 3, item = 4, heal = 5, crystal = 6,
    }

    /// <summary>
    /// Integer division rounds down, so a price of 15 sells for 7 and a price of 1 sells for 0.
    /// </summary>
    public static int GetSellValue(PlayerObj obj)
    {
        return obj.GetPrice() / 2;
    }


}
