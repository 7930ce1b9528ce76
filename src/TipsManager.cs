/*
 * Shows tutorial tips through a TipsUI found by name and records in PlayerPrefs which tips were
 * shown. Each tip has two flags: a lasting one under the TIPS prefix and a per-game one under the
 * TIPS_THISGAME_ prefix. The enableTips setting decides which of the two sets counts when checking
 * whether a tip was shown. Showing a tip sets both of its flags, and TipsChecker clears the
 * per-game set at the start of each game.
 */
using UnityEngine;

public class TipsManager
{
    public enum TipsID
    {
        basic_choise,
        basic_battle1,
        basic_battle2,
        basic_battle3,
        basic_battle4,
        basic_reward,
        basic_boss1,
        basic_boss2,
        basic_rank,
        basic_items,
        advanced_element,
        advanced_config_elem,
        basic_save,
        basic_hard,
        basic_relic,
        basic_continue,
        notify_continue,
        basic_longtap,
        basic_enemy_info
    }

    /// <summary>
    /// Found by name on first use and kept for later calls.
    /// </summary>
    static TipsUI tipsUI;

    public static void ShowTips(TipsID id)
    {
        // A setting of 0 turns off every tip.
        if(GameEnvironment.GetValue(GameEnvironment.EnvID.enableTips) == 0) { return; }

        if (IsShown(id))
        {
            return;
        }

        if (tipsUI == null)
        {
            tipsUI = GameObject.Find("TipsUI").GetComponent<TipsUI>();
        }

        tipsUI.Activate(GetInstruction(id));
        // Marks both flag sets, so the tip stays shown under either setting.
        SetShown(id);
    }

    public static void Deactivate()
    {
        if (tipsUI == null)
        {
            tipsUI = GameObject.Find("TipsUI").GetComponent<TipsUI>();
        }
        tipsUI.Deactivate();
    }

    public static bool IsShown(TipsID id)
    {
        // With setting 1, a tip shows once across all games. With any other value, the per-game
        // flag decides, so after ClearShown at the start of a new game the tip can show again.
        // Keys are built from the enum name, for example TIPSbasic_save.
        string key = GameEnvironment.GetValue(GameEnvironment.EnvID.enableTips) == 1 ? "TIPS" : "TIPS_THISGAME_";
        return PlayerPrefs.GetInt(key + id, 0) != 0;
    }

    /// <summary>
    /// These two methods read one flag set directly, whatever the setting is.
    /// </summary>
    public static bool IsShownAll(TipsID id)
    {
        return PlayerPrefs.GetInt("TIPS" + id, 0) != 0;
    }

    public static bool IsShownThisGame(TipsID id)
    {
        return PlayerPrefs.GetInt("TIPS_THISGAME_" + id, 0) != 0;
    }

    static void SetShown(TipsID id)
    {
        PlayerPrefs.SetInt("TIPS" + id, 1);
        PlayerPrefs.SetInt("TIPS_THISGAME_" + id, 1);
    }

    /// <summary>
    /// Resets only the per-game flags; the lasting flags survive.
    /// </summary>
    public static void ClearShown()
    {
        foreach(var id in System.Enum.GetValues(typeof(TipsID)))
        {
            PlayerPrefs.SetInt("TIPS_THISGAME_" + id, 0);
        }
    }

    /// <summary>
    /// Resets the lasting flags for every tip.
    /// </summary>
    public static void ClearShownAll()
    {
        foreach (var id in System.Enum.GetValues(typeof(TipsID)))
        {
            PlayerPrefs.SetInt("TIPS" + id, 0);
        }
    }

    /// <summary>
    /// Returns the text for each tip; an id without a case throws.
    /// </summary>
    static string GetInstruction(TipsID id)
    {
        switch (id)
        {
            case TipsID.basic_choise:
                return "左右のどちらかを選択。どの道も最深部に繋がっている。";
            case TipsID.basic_battle1:
                return "モンスターが出現！" + System.Environment.NewLine + "攻撃ボタンを押して敵を撃破せよ。";
            case TipsID.basic_battle2:
                return "自分のターンには、" + System.Environment.NewLine + "攻撃とスキルのいずれかが" + System.Environment.NewLine + "使用可能だ。";
            case TipsID.basic_battle3:
                return "モンスターの行動はNextの右側に表示される。強そうな攻撃の時だけ防御する手もある。";
            case TipsID.basic_battle4:
                return "アイテムはターンを消費せずに使用することができる。";
            case TipsID.basic_reward:
                return "モンスターを撃破すると、" + System.Environment.NewLine + "三種類のうち一つを選んで" + System.Environment.NewLine + "能力値を上昇させられる。";
            case TipsID.basic_items:
                return "装備とアイテムは二つまで、スキルは四つまで持つことができる。";
            case TipsID.basic_boss1:
                return "各階層のおよそ中間の部屋で中ボスが出現する。";
            case TipsID.basic_boss2:
                return "最後の部屋にはボスが待ち構えている。強化・弱体化が鍵を握るだろう。";
            case TipsID.advanced_element:
                return "耐性は重要だ。属性攻撃の" + System.Environment.NewLine + "攻撃力は耐性〇で半分、" + System.Environment.NewLine + "◎なら四分の一になる。";
            case TipsID.basic_save:
                return "ゲームは一部屋ごとにオートセーブされる。";
            case TipsID.basic_rank:
                return "モンスター左上の数字はランクを示している。階層に見合わない強敵は赤く表示される";
            case TipsID.basic_hard:
                return "死ぬことは知ること。";
            case TipsID.advanced_config_elem:
                return "右上の歯車のボタンから設定を変更できる。慣れてきたら耐性表示は「詳細」がお勧め";
            case TipsID.basic_relic:
                return "宝石のマークがあるものは" + System.Environment.NewLine + "トレジャー。装備やアイテムと違い所持数の制限がない";
            case TipsID.basic_continue:
                return "難易度Normalではコンティニューが可能。中ボス・ボスの撃破後からやり直せる。";
            case TipsID.notify_continue:
                return "チェックポイントを通過。コンティニューが可能になりました。";
            case TipsID.basic_longtap:
                return "アイテム・スキル等をロングタップすると説明を見ることが出来る。";
            case TipsID.basic_enemy_info:
                return "敵のHPゲージの左側にあるiボタンをクリックすると、敵の情報が見られる。";
            default:
                throw new System.ArgumentOutOfRangeException("id");
        }
    }
}
