/*
 * Builds every scene in code. Register registers the prefabs, then files a builder under each
 * scene name. Each builder makes objects with the Build helpers, adds the scene's controller
 * component and hands it its objects with Set. Set takes the field name as a string, so each name
 * must match the component's field. Most builders start from Canvas() and place their controls
 * under it or under a child container.
 */
using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// The game's scenes, one builder each, registered by the names the scripts load.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        Prefabs.Register();
        Runtime.RegisterScene("privacy", Privacy);
        Runtime.RegisterScene("title", Title);
        Runtime.RegisterScene("gamesetting", GameSetting);
        Runtime.RegisterScene("gamestart", GameStart);
        // The name keeps its space, matching the "main scene" that DummySceneLoader loads.
        Runtime.RegisterScene("main scene", MainScene);
        // Builds only a DummySceneLoader, whose Start reserves the continue and then loads "main
        // scene".
        Runtime.RegisterScene("dummy", () => Obj("DummySceneLoader").AddComponent<DummySceneLoader>());
        Runtime.RegisterScene("ending", Ending);
        // This is the scene EndingManager.OnPushStats loads.
        Runtime.RegisterScene("stats", Stats);
    }

    static Transform Canvas()
    {
        // Returns the transform, which builders pass as the parent of their controls.
        return Obj<Canvas>("Canvas").transform;
    }

    static void Privacy()
    {
        var canvas = Canvas();
        var ui = canvas.gameObject.AddComponent<PrivacyUI>();
        var window = Obj("PrivacyWindow", canvas, false);
        Label("Message", window.transform, "プライバシーポリシーをご確認のうえ、同意いただける場合はOKを押してください。");
        Btn("Policy", window.transform, "プライバシーポリシー", ui.OnPushCheck);
        Btn("OK", window.transform, "OK", ui.OnPushOK);
        Btn("NG", window.transform, "NG", ui.OnPushNG);
        // The window is handed to PrivacyUI as its privacyWindow field, next to the three buttons
        // wired to its handlers.
        ui.Set("privacyWindow", window);
    }

    static void Title()
    {
        // The title uses only the corridor effect, so the camera from the out parameter is
        // discarded.
        var effect = DungeonView(out _);
        var canvas = Canvas();
        var ui = canvas.gameObject.AddComponent<TitleUI>();
        canvas.gameObject.AddComponent<BannerUI>();
        Label("Logo", canvas, "ダンジョン");
        var content = Obj("Content", canvas).transform;
        Btn("Start", content, "はじめから", ui.OnGameStart);
        // The Continue button is kept so TitleUI can reach it through its next field.
        var next = Btn("Continue", content, "つづきから", ui.OnGameLoad);
        ui.Set("next", next).Set("content", content).Set("dungeonAdvanceEffect", effect);
    }

    /// <summary>The corridor and its camera behind the title and the dungeon walk.</summary>
    static DungeonAdvanceEffect DungeonView(out GameObject camera)
    {
        var corridor = Obj("Corridor");
        camera = Obj("Main Camera", corridor.transform);
        camera.transform.position = new Vector3(0f, 1f, -10f);
        // Makes one Renderer each for Floor and Wall, each with a new Material of the same name.
        // ToArray runs the lazy Select once; without it, each enumeration would create the objects
        // again.
        var renderers = new[] { "Floor", "Wall" }.Select(n =>
        {
            var r = Obj<Renderer>(n, corridor.transform);
            r.material = new Material(n);
            return r;
        }).ToArray();
        return corridor.AddComponent<DungeonAdvanceEffect>().Set("renderers", renderers).Set("cameraObject", camera);
    }

    static void GameSetting()
    {
        var canvas = Canvas();
        var ui = canvas.gameObject.AddComponent<SettingUI>();
        // Hard opens only under the GROVAL_CLEARED_NORMAL key, and in the job group Tourist opens
        // under GROVAL_CLEARED_HARD.
        SettingGroup("Difficulty", canvas, "SETTING_DIFFICULTY", ("Normal", "ノーマル", ""), ("Hard", "ハード", "GROVAL_CLEARED_NORMAL"));
        SettingGroup("Job", canvas, "SETTING_JOB", ("Warrior", "戦士", ""), ("Rogue", "盗賊", ""), ("Priest", "神官", ""), ("Tourist", "観光客", "GROVAL_CLEARED_HARD"));
        Obj("JobText", canvas).AddComponent<JobText>();
        Btn("Decide", canvas, "決定", ui.OnPushDecide);
        Btn("Cancel", canvas, "戻る", ui.OnPushCancel);
    }

    /// <summary>One SettingButtonGroup; each button is locked behind its key (empty: always open).</summary>
    static void SettingGroup(string name, Transform parent, string key, params (string name, string label, string enableKey)[] choices)
    {
        var group = Obj<SettingButtonGroup>(name, parent);
        var buttons = choices.Select(c =>
        {
            var b = Btn(c.name, group.transform, c.label);
            var check = Img("Check", b.transform);
            Label("Text", check.transform, "選択中");
            var locked = Label("Locked", b.transform, "未解放");
            // Each choice gets its own check mark and locked label, so the SettingButton can show
            // either one for its own state.
            return b.gameObject.AddComponent<SettingButton>().Set("checkMark", check).Set("disableText", locked).Set("enableKey", c.enableKey);
        }).ToArray();
        // A defaultSetting of 0 selects the first choice listed, so Normal for difficulty and
        // Warrior for job.
        group.Set("settingButtons", buttons).Set("settingSaveKey", key).Set("defaultSetting", 0);
    }

    static void GameStart()
    {
        var canvas = Canvas();
        var manager = canvas.gameObject.AddComponent<GameStartManager>();
        // The label's GameObject is stored because loadingObj is set with the object, not the
        // Text.
        var loading = Label("Loading", canvas, "Now Loading...").gameObject;
        var start = Btn("Start", canvas, "冒険を始める", manager.OnPushStart);
        manager.Set("toGameSceneButton", start).Set("loadingObj", loading);
    }

    static void Ending()
    {
        var ending = Obj<EndingManager>("EndingManager");
        var canvas = Canvas();
        var text = Label("EndingText", canvas, "魔王は倒れ、ダンジョンに静寂が戻った。" + Environment.NewLine + "君の名は、長く語り継がれるだろう。");
        // Alpha 0 makes the text start invisible for FadeInNormalText, while EndingManager hides
        // the buttons during the transition.
        text.color = new Color(1f, 1f, 1f, 0f);
        text.gameObject.AddComponent<FadeInNormalText>().Set("endingManager", ending);
        var buttons = Obj("Buttons", canvas);
        Btn("Stats", buttons.transform, "冒険の記録", ending.OnPushStats);
        ending.Set("buttons", buttons);
    }

    static void Stats()
    {
        var canvas = Canvas();
        var ui = canvas.gameObject.AddComponent<StatsUI>();
        // Each name serves as both the label object's name and the StatsUI field it fills. The
        // labels are made without text, for StatsUI to fill.
        foreach (var field in new[] { "difficulty", "job", "time", "enemyDefeated", "damageDealed", "damageTaken", "turns", "damageBlocked", "moneyEarned", "moneyUsed" })
            ui.Set(field, Label(field, canvas));
        StatusPanel(Obj<StatsStatusUI>("Status", canvas));
        Btn("Return", canvas, "戻る", ui.OnReturn);
        Btn("Share", canvas, "シェア", ui.Share);
    }
}
