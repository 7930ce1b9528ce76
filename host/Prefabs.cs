using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The prefabs the scripts load or instantiate, built as the editor would have saved them.
/// </summary>
public static partial class Prefabs
{
    public static void Register()
    {
        // Registered under "AudioClips" so the scripts can load the prefab by that name.
        Runtime.RegisterPrefab("AudioClips", Runtime.Prefab("AudioClips", AudioClips));
    }

    /// <summary>Blank clips, one per member of ClipContainer's enums (sound cannot be had here).</summary>
    static void AudioClips(GameObject root)
    {
        var container = root.AddComponent<ClipContainer>();
        // One clip per enum member, in member order, so a member's position indexes its clip. SE
        // clips last 1 s and BGM clips 60 s.
        container.Set("clipsSE", Enum.GetNames(typeof(ClipContainer.SE)).Select(n => new AudioClip(n, 1f)).ToArray());
        container.Set("clipsBGM", Enum.GetNames(typeof(ClipContainer.BGM)).Select(n => new AudioClip(n, 60f)).ToArray());
    }

    /// <summary>Effects that have no icon of their own (BuffIcon hides a "transparent" one).</summary>
    public static readonly string[] NoIcon = { "damage", "resetBuffs", "resetGoodStatus", "resetDebuffs", "resetBadStatus", "Stack", "RemoveStack", "none" };

    /// <summary>A dungeon path button; the MoveButton*UI of its kind shows the room.</summary>
    public static GameObject PathButton(string name, string label, Type ui)
    {
        return Runtime.Prefab(name, root =>
        {
            root.AddComponent<Image>();
            var button = root.AddComponent<Button>();
            root.AddComponent<Canvas>();
            root.AddComponent<CanvasGroup>();
            Animators.Idle(root);
            button.onClick.AddListener(root.AddComponent<MoveButton>().OnPush);
            var text = Label("Text", root.transform, label);
            var view = root.AddComponent(ui);
            // Only the random and enemy views receive the label as textName. The other kinds keep
            // the fixed label.
            if (ui == typeof(MoveButtonRandomUI) || ui == typeof(MoveButtonEnemyUI)) view.Set("textName", text);
        });
    }

    public static GameObject LevelLabel()
    {
        return Runtime.Prefab("LevelLabel", root =>
        {
            // The level label's animation plays once over 2.5 s. TextEffect below uses 1 s.
            Animators.Once(root, 2.5f);
            root.AddComponent<LevelChangedEffect>().Set("name", Label("Name", root.transform)).Set("floorNum", Label("Floor", root.transform));
        });
    }

    public static GameObject TextEffect()
    {
        return Runtime.Prefab("TextEffect", root =>
        {
            Animators.Once(root, 1f);
            root.AddComponent<TextEffect>().Set("text", Label("Text", root.transform));
        });
    }

    public static GameObject AttackEffect()
    {
        return Runtime.Prefab("AttackEffect", root =>
        {
            root.AddComponent<Image>();
            Animators.AttackEffect(root);
        });
    }

    public static GameObject SoldOut()
    {
        return Runtime.Prefab("SoldOut", root =>
        {
            root.AddComponent<Image>();
            Label("Text", root.transform, "SOLD OUT");
        });
    }

    /// <summary>An icon pressed through LongPushReceiver (BuffIcon, RelicIcon).</summary>
    static GameObject Icon<T>(string name, Action<T, Transform> set) where T : Component
    {
        // LongPushReceiver is added before T, so T finds it already on the object.
        return Runtime.Prefab(name, root =>
        {
            root.AddComponent<Image>();
            root.AddComponent<LongPushReceiver>();
            set(root.AddComponent<T>(), root.transform);
        });
    }

    public static GameObject BuffIcon()
    {
        return Icon<BuffIcon>("BuffIcon", (icon, t) => icon.Set("iconEffect", Img("Icon", t)).Set("remainTurn", Label("Turn", t)));
    }

    public static GameObject RelicIcon()
    {
        return Icon<RelicIcon>("RelicIcon", (icon, t) => icon.Set("iconRelic", Img("Icon", t)));
    }

    public static GameObject RewardButton()
    {
        return Runtime.Prefab("RewardButton", root =>
        {
            root.AddComponent<Image>();
            root.AddComponent<Button>();
            var button = root.AddComponent<RewardButton>();
            var t = root.transform;
            var status = Obj("Status", t);
            button.Set("textName", Label("Name", t)).Set("iconType", Img("Type", t)).Set("statusChangeObj", status)
                .Set("HPValue", Label("HP", status.transform)).Set("ATKValue", Label("ATK", status.transform)).Set("DEFValue", Label("DEF", status.transform))
                .Set("rareFrame", Img("RareFrame", t).gameObject).Set("iconItem", Img("Icon", t)).Set("itemFrame", Img("Frame", t));
            // Reward buttons also cancel when the pointer leaves. ShopButton registers down and up
            // only.
            Trigger(root, EventTriggerType.PointerDown, _ => button.OnPointerDown());
            Trigger(root, EventTriggerType.PointerUp, _ => button.OnPointerUp());
            Trigger(root, EventTriggerType.PointerExit, _ => button.OnCancel());
        });
    }

    public static GameObject ShopButton()
    {
        return Runtime.Prefab("ShopButton", root =>
        {
            root.AddComponent<Image>();
            root.AddComponent<Button>();
            root.AddComponent<CanvasGroup>();
            var button = root.AddComponent<ShopButton>();
            var t = root.transform;
            button.Set("textName", Label("Name", t)).Set("textCost", Label("Cost", t)).Set("iconType", Img("Type", t))
                .Set("rareFrame", Img("RareFrame", t).gameObject).Set("iconItem", Img("Icon", t)).Set("itemFrame", Img("Frame", t));
            Trigger(root, EventTriggerType.PointerDown, _ => button.OnPointerDown());
            Trigger(root, EventTriggerType.PointerUp, _ => button.OnPointerUp());
        });
    }

    /// <summary>The enemy information window with one AttackPatternUI row per attack.</summary>
    public static GameObject EnemyInfo()
    {
        // The row prefab is built first so that EnemyInfo can hold it as attackpatternPrefab.
        var row = Runtime.Prefab("AttackPattern", root =>
        {
            var power = Obj("Power", root.transform);
            root.AddComponent<AttackPatternUI>().Set("namePattern", Label("Name", root.transform)).Set("power", Label("Value", power.transform))
                .Set("additionals", Label("Additionals", root.transform));
        });
        return Runtime.Prefab("EnemyInfo", root =>
        {
            Animators.Window(root);
            root.AddComponent<CanvasGroup>();
            var window = root.AddComponent<WindowAnime>();
            var info = root.AddComponent<EnemyInfoUI>();
            var t = root.transform;
            var regist = Obj<RegistUIEnemy>("Regist", t);
            // Labels are named and set by RegistNames, so enemy and player resistances share names
            // and order.
            foreach (var n in Scenes.RegistNames)
                regist.Set(n, Label(n, regist.transform));
            info.Set("enemyImage", Img("EnemyImage", t)).Set("nameEnemy", Label("Name", t)).Set("hp", Label("HP", t)).Set("atk", Label("ATK", t))
                .Set("def", Label("DEF", t)).Set("attackPatternContent", Obj("Patterns", t)).Set("attackpatternPrefab", row).Set("window", window).Set("registUI", regist);
            Btn("Exit", t, "閉じる", info.OnPushExit);
        });
    }
}
