using System;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>
/// "main scene": the dungeon walk, battles, rewards, shops, events and the windows over them.
/// </summary>
public static partial class Scenes
{
    /// <summary>
    /// Used as field names on RegistUI and RegistUIEnemy and as object names. RegistCaptions is
    /// read at the same index, so both arrays keep the same order and length.
    /// </summary>
    internal static readonly string[] RegistNames = { "fire", "ice", "thunder", "curse", "silence", "paralyze", "poison", "darkness" };
    static readonly string[] RegistCaptions = { "炎", "氷", "雷", "呪", "沈黙", "麻痺", "毒", "暗闇" };

    /// <summary>A closed window: WindowAnime with its Animator and CanvasGroup.</summary>
    static WindowAnime Window(string name, Transform parent)
    {
        // Created with false, matching the closed state in the summary. Every window gets an
        // Animator, a CanvasGroup and a WindowAnime.
        var go = Obj(name, parent, false);
        Animators.Window(go);
        go.AddComponent<CanvasGroup>();
        return go.AddComponent<WindowAnime>();
    }

    /// <summary>Four texts of a status panel, set as HPValue, HPMaxValue, ATKValue and DEFValue.</summary>
    static T Status<T>(T ui) where T : Component
    {
        var t = ui.transform;
        // Each Set returns the component, so the four field names chain onto one panel. PlayerUI
        // and EnemyUI share them.
        return ui.Set("HPValue", Label("HP", t)).Set("HPMaxValue", Label("HPMax", t)).Set("ATKValue", Label("ATK", t)).Set("DEFValue", Label("DEF", t));
    }

    static T Icons<T>(T ui) where T : Component
    {
        // Icons are placed under "Content", which is the iconContentParent.
        var content = Obj("Content", ui.transform);
        return ui.Set("iconContentParent", content);
    }

    static void MainScene()
    {
        // The corridor's camera receives the camera Animator and the CameraShake. BattleUIAnime is
        // given both further down.
        var effect = DungeonView(out var camera);
        Animators.Camera(camera);
        var shake = camera.AddComponent<CameraShake>();
        var light = Obj<Light>("Directional Light");

        // Every manager sits on the one "Managers" object, so they can find each other through
        // that object.
        var managers = Obj("Managers");
        var game = managers.AddComponent<GameManager>();
        var objects = managers.AddComponent<PlayerObjManager>();
        var playerManager = managers.AddComponent<PlayerManager>();
        var battle = managers.AddComponent<BattleManager>();
        var dungeon = managers.AddComponent<DungeonManager>();
        managers.AddComponent<EnemyManager>().Set("enemyData", Resources.Load<EnemyData>("EnemyData"));
        var reward = managers.AddComponent<RewardManager>();
        var shop = managers.AddComponent<ShopManager>();
        var events = managers.AddComponent<EventManager>();
        managers.AddComponent<ItemActivationManager>();
        managers.AddComponent<SkillActivationManager>();
        var direction = managers.AddComponent<DirectionEffectManager>();
        // Each sprite array is built from enum names, so a sprite's index equals its member's
        // position. Effects listed in Prefabs.NoIcon get the "transparent" sprite instead.
        managers.AddComponent<SpriteManager>().Set("sprites", Sprites(typeof(SpriteManager.Sprites)))
            .Set("spritesBuffs", Sprites(typeof(Defs.EFFECTS), Prefabs.NoIcon)).Set("spritesAttackPattern", Sprites(typeof(Defs.BATTLE_MOTION)));
        var info = managers.AddComponent<InfoManager>();
        var touch = managers.AddComponent<TouchScreenManager>();
        var balloon = managers.AddComponent<InstructionBalloonManager>();

        var canvas = Canvas();

        // Top: money, level and room, difficulty and job; menu and settings buttons.
        var top = Obj<TopInfoUI>("TopInfo", canvas);
        top.Set("text", Label("Money", top.transform)).Set("dungeonLevelText", Label("Level", top.transform)).Set("dungeonPos", Label("Room", top.transform))
            .Set("dungeonPosMax", Label("RoomMax", top.transform)).Set("difficulty", Label("Difficulty", top.transform)).Set("job", Label("Job", top.transform));
        Animators.Panel(top.gameObject);

        // The path buttons and the corridor's effects.
        var dungeonUI = Obj<DungeonButtonUI>("Dungeon", canvas);
        // Random and Info both use MoveButtonRandomUI. The Enemy label starts empty because
        // MoveButtonEnemyUI receives that text as textName.
        dungeonUI.Set("buttonEventRandom", Prefabs.PathButton("RandomButton", GameString.RANDOM_EVENT_NAME_RANDOM, typeof(MoveButtonRandomUI)))
            .Set("buttonEventEnemy", Prefabs.PathButton("EnemyButton", "", typeof(MoveButtonEnemyUI)))
            .Set("buttonEventTreasure", Prefabs.PathButton("TreasureButton", "宝箱", typeof(MoveButtonTreasureUI)))
            .Set("buttonEventShop", Prefabs.PathButton("ShopButton", "ショップ", typeof(MoveButtonShopUI)))
            .Set("buttonEventInfo", Prefabs.PathButton("InfoButton", GameString.RANDOM_EVENT_NAME_INFO, typeof(MoveButtonRandomUI)));
        var effects = Obj("Effects", canvas).transform;
        // DungeonChangeEffect is a root object. The level labels it makes go under the canvas's
        // "Effects".
        var change = Obj<DungeonChangeEffect>("DungeonChangeEffect");
        change.Set("light", light).Set("colors", new[] { new Color(1f, 0.95f, 0.8f), new Color(0.7f, 0.8f, 1f), new Color(1f, 0.6f, 0.6f), new Color(0.8f, 0.6f, 1f) })
            .Set("dungeonAdvanceEffect", effect).Set("levelChangeEffectPrefab", Prefabs.LevelLabel()).Set("effectParent", effects);
        dungeon.Set("dungeonButtonUI", dungeonUI).Set("dungeonAdvanceEffect", effect).Set("dungeonChangeEffect", change);

        // The player's panel.
        var playerUI = Status(Obj<PlayerUI>("Player", canvas));
        playerUI.Set("gaugeValue", Img("Gauge", playerUI.transform)).Set("gaugeValueFlashing", Img("GaugeFlashing", playerUI.transform));
        Animators.Panel(playerUI.gameObject);
        var buffPlayer = Icons(Obj<BuffIconUI>("PlayerBuffs", canvas)).Set("iconPrefab", Prefabs.BuffIcon());
        var relics = Icons(Obj<RelicIconUI>("Relics", canvas)).Set("iconPrefab", Prefabs.RelicIcon());
        // PlayerObjManager and PlayerManager are both handed the same RelicIconUI.
        objects.Set("relicIconUI", relics);
        playerManager.Set("relicIconUI", relics);
        var regist = Obj<RegistUI>("Regist", canvas);
        // Each resistance gets a caption label with a "Value" label under it. The value is stored
        // under the plain name and the caption under "caption_" plus the name.
        for (int i = 0; i < RegistNames.Length; i++)
        {
            var caption = Label(RegistNames[i], regist.transform, RegistCaptions[i]);
            regist.Set(RegistNames[i], Label("Value", caption.transform)).Set("caption_" + RegistNames[i], caption);
        }

        // The battle: enemy panel, Fight, the forecast, the game-over result.
        var battleObj = Obj("Battle", canvas);
        var battleUI = battleObj.AddComponent<BattleUI>();
        var anime = battleObj.AddComponent<BattleUIAnime>();
        // The enemy panel starts inactive, and the enemy's buffs are nested inside it.
        var enemyUI = Status(Obj<EnemyUI>("Enemy", battleObj.transform, false));
        var modal = enemyUI.gameObject.AddComponent<ModalAnime>();
        Animators.Modal(enemyUI.gameObject);
        var enemyImage = Img("EnemyImage", enemyUI.transform);
        Animators.Enemy(enemyImage.gameObject);
        // Tapping the enemy's picture and pressing "i" both open the enemy information.
        enemyImage.gameObject.AddComponent<Button>().onClick.AddListener(enemyUI.EnterInfo);
        Btn("Info", enemyUI.transform, "i", enemyUI.EnterInfo);
        enemyUI.Set("textNext", Label("Next", enemyUI.transform)).Set("gaugeValue", Img("Gauge", enemyUI.transform))
            .Set("gaugeValueFlashing", Img("GaugeFlashing", enemyUI.transform)).Set("enemySprite", enemyImage);
        var buffEnemy = Icons(Obj<BuffIconUI>("Buffs", enemyUI.transform)).Set("iconPrefab", Prefabs.BuffIcon());
        // Fight starts inactive. Its one text is shared by ButtonDisableTransparenter and
        // PlayerUI.
        var fight = Btn("Fight", battleObj.transform, "攻撃", battleUI.OnPushFight, false);
        fight.gameObject.AddComponent<ButtonDisableTransparenter>().Set("text", fight.TextOf());
        playerUI.Set("fightButtonText", fight.TextOf());
        var foresee = Obj("DamageForesee", battleObj.transform, false);
        battleUI.Set("playerUI", playerUI).Set("enemyUI", enemyUI).Set("fightButton", fight.gameObject).Set("dungeonButtonUI", dungeonUI)
            .Set("gameManager", game).Set("damageForeseeBase", foresee).Set("damageForeseeValue", Label("Value", foresee.transform))
            .Set("modalAnimes", new[] { modal }).Set("enemyImage", enemyImage.gameObject).Set("damageForeseeImage", Img("Icon", foresee.transform));

        // Inventory: the three areas with their buttons, and the forecast per skill.
        var inventory = Obj<InventoryUI>("Inventory", canvas);
        Animators.Panel(inventory.gameObject);
        // Button counts come from the Defs maxima. Only skill buttons get a "Uses" label.
        var skills = Area(inventory.transform, "SkillArea", "SkillButton", Defs.PLAYER_SKILL_MAX, true);
        inventory.Set("skillButtons", skills).Set("itemButtons", Area(inventory.transform, "ItemArea", "ItemButton", Defs.PLAYER_ITEM_MAX, false))
            .Set("equipButtons", Area(inventory.transform, "EquipArea", "EquipButton", Defs.PLAYER_EQUIP_MAX, false));
        // One hidden forecast per skill button. The three arrays below are built from bases, so
        // index i in each belongs to skill button i.
        var bases = skills.Select(b => Obj("Foresee", b.transform, false)).ToArray();
        inventory.Set("damageForeseeBases", bases).Set("damageForeseeValues", bases.Select(b => Label("Value", b.transform)).ToArray())
            .Set("damageForeseeImages", bases.Select(b => Img("Icon", b.transform)).ToArray());
        battle.Set("battleUI", battleUI).Set("playerUI", playerUI).Set("inventoryUI", inventory).Set("buffIconUIPlayer", buffPlayer)
            .Set("buffIconUIEnemy", buffEnemy).Set("registUI", regist);

        // The windows: reward, shop, event, enemy information, map check.
        var back = Obj<MapCheckBackButton>("MapCheckBack", canvas, false);
        back.Set("text", Label("Text", back.transform)).Set("dungeonButtonUI", dungeonUI);
        back.gameObject.AddComponent<Image>();
        back.gameObject.AddComponent<Button>().onClick.AddListener(back.Deactivate);

        var rewardWindow = Window("RewardUI", canvas);
        var rewardUI = rewardWindow.gameObject.AddComponent<RewardChoiceUI>();
        rewardUI.Set("rewardButton", Prefabs.RewardButton()).Set("window", rewardWindow).Set("dungeonUI", dungeonUI.gameObject);
        Btn("Skip", rewardWindow.transform, "スキップ", rewardUI.OnCancel);
        MapCheck(rewardWindow.gameObject, back);

        var shopWindow = Window("ShopUI", canvas);
        var shopUI = shopWindow.gameObject.AddComponent<ShopUI>();
        Btn("Sell", shopWindow.transform, "売却", shopUI.OnSellButton);
        Btn("Leave", shopWindow.transform, "立ち去る", shopUI.OnCancel);
        MapCheck(shopWindow.gameObject, back);
        shop.Set("shopUI", shopUI);

        var eventUI = Obj<EventWindowUI>("EventUI", canvas);
        // The event window is a child of EventUI, so EventUI itself stays active while the window
        // is closed.
        var eventWindow = Window("Window", eventUI.transform);
        // Always three choice buttons, "Choice0" to "Choice2", each wired back to EventUI.
        var choices = Enumerable.Range(0, 3).Select(i =>
        {
            var b = Btn("Choice" + i, eventWindow.transform, null);
            var choice = b.gameObject.AddComponent<EventChoiceButton>();
            b.onClick.AddListener(choice.OnPush);
            return choice.Set("choiceTitle", Label("Title", b.transform)).Set("choiceDesc", Label("Desc", b.transform)).Set("eventWindowUI", eventUI);
        }).ToArray();
        eventUI.Set("eventManager", events).Set("eventWindow", eventWindow).Set("eventTitle", Label("Title", eventWindow.transform))
            .Set("eventDesc", Label("Desc", eventWindow.transform)).Set("choiceButtons", choices);
        MapCheck(eventWindow.gameObject, back);
        events.Set("eventWindowUI", eventUI);

        var bossInfo = Obj<BossInfoButton>("BossInfo", canvas);
        bossInfo.Set("button", Btn("Button", bossInfo.transform, "ボス情報", bossInfo.OnPush));
        var infoParent = Obj("Info", canvas).transform;
        info.Set("infoParent", infoParent).Set("enemyInfoPrefab", Prefabs.EnemyInfo());

        // The touch screens that ask for a pick, and the game-over result.
        var touchScreen = TouchScreen("TouchScreen", canvas);
        var guide = Obj<TouchScreenGuide>("TouchGuide", canvas, false);
        Animators.Window(guide.gameObject);
        guide.Set("guide", Label("Text", guide.transform));
        touchScreen.Set("touchScreenGuide", guide);
        var touchOnGameOver = TouchScreen("TouchScreenOnGameOver", canvas);
        touch.Set("touchScreen", touchScreen).Set("touchScreenOnGameOver", touchOnGameOver);
        // Reward and shop use the same touch screen.
        reward.Set("rewardChoiceUI", rewardUI).Set("touchScreen", touchScreen);
        shopUI.Set("shopButton", Prefabs.ShopButton()).Set("window", shopWindow).Set("dungeonUI", dungeonUI.gameObject)
            .Set("soldOutMarker", Prefabs.SoldOut()).Set("touchScreen", touchScreen);

        var result = Obj<GameOverResult>("GameOverResult", canvas, false);
        // The retry caption starts empty and is given to GameOverResult as buttonRetryText.
        var retry = Btn("Retry", result.transform, "", result.OnPushRetry);
        result.Set("enemyImage", Img("EnemyImage", result.transform)).Set("recordText", Label("Record", result.transform))
            .Set("buttonRetryText", retry.TextOf());
        Btn("Title", result.transform, "タイトルへ", result.OnPushTitle);
        Btn("Share", result.transform, "シェア", result.Share);
        StatusPanel(result.gameObject.AddComponent<GameOverStatusUI>());
        anime.Set("enemy", enemyImage.gameObject).Set("attackEffectPrefab", Prefabs.AttackEffect()).Set("enemyUI", enemyUI).Set("playerUI", playerUI)
            .Set("battleManager", battle).Set("cameraShake", shake)
            .Set("uiFadeOut", new[] { top.GetComponent<Animator>(), playerUI.GetComponent<Animator>(), inventory.GetComponent<Animator>() })
            .Set("cameraAnime", camera.GetComponent<Animator>()).Set("gameOverResult", result.gameObject);
        direction.Set("createParent", effects).Set("textEffectPrefab", Prefabs.TextEffect()).Set("player", playerUI.transform).Set("enemy", enemyImage.transform);

        // Tips, the instruction balloon, the menu, settings and the in-game shop.
        var tips = Obj<TipsUI>("TipsUI", canvas);
        var tipsWindow = Window("Window", tips.transform);
        tips.Set("instruction", Label("Text", tipsWindow.transform)).Set("window", tipsWindow);
        Btn("Close", tipsWindow.transform, "閉じる", tips.Deactivate);

        var balloonWindow = Window("Balloon", canvas);
        // "Yes" gets no listener here. Its text is handed to the balloon manager.
        var yes = Btn("Yes", balloonWindow.transform, "");
        Animators.Focus(yes.gameObject);
        yes.gameObject.AddComponent<ButtonOnFocus>();
        var no = Btn("No", balloonWindow.transform, "キャンセル", () => balloon.SetShow(false));
        balloon.Set("instructionBalloon", balloonWindow).Set("instructionText", Label("Text", balloonWindow.transform)).Set("buttonYes", yes)
            .Set("buttonYesText", yes.TextOf()).Set("buttonNoText", no.TextOf());

        var menu = Obj<MenuUI>("Menu", canvas);
        var menuWindow = Window("Window", menu.transform);
        var restart = Btn("Restart", menuWindow.transform, "", menu.OnRestart);
        Btn("Title", menuWindow.transform, "タイトルへ", menu.OnTitle);
        menu.Set("window", menuWindow).Set("textRestart", restart.TextOf());
        Btn("MenuButton", canvas, "メニュー", menu.Activate);

        var config = Window("Config", canvas);
        // One slider per EnvID, named after the member, so it is reachable as "Canvas/Config/"
        // plus the member name.
        foreach (GameEnvironment.EnvID id in Enum.GetValues(typeof(GameEnvironment.EnvID)))
        {
            var slider = Obj<Slider>(id.ToString(), config.transform);
            slider.wholeNumbers = true;
            // volumeBGM and volumeSE take whole steps up to 10. Every other setting takes whole
            // steps up to 1.
            slider.maxValue = id == GameEnvironment.EnvID.volumeBGM || id == GameEnvironment.EnvID.volumeSE ? 10 : 1;
            slider.gameObject.AddComponent<EnvironmentSlider>().Set("slider", slider).Set("id", id).Set("valueText", Label("Value", slider.transform));
        }
        Btn("Close", config.transform, "閉じる", config.Deactivate);
        Btn("ConfigButton", canvas, "設定", config.Activate);

        var inGameShop = Obj<InGameShopUI>("InGameShop", canvas);
        var inGameShopWindow = Window("Window", inGameShop.transform);
        inGameShop.Set("showAdButton", Btn("ShowAd", inGameShopWindow.transform, "動画を見て広告を消す", inGameShop.ShowAd))
            .Set("disableText", Label("Reason", inGameShopWindow.transform)).Set("window", inGameShopWindow)
            .Set("reloadButton", Btn("Reload", inGameShopWindow.transform, "再読み込み", inGameShop.ReloadAd).gameObject);
        Btn("Close", inGameShopWindow.transform, "閉じる", inGameShop.Deactivate);
        Btn("InGameShopButton", canvas, "ショップ", inGameShop.Activate);

        Obj("Banner", canvas).AddComponent<BannerUI>();
        // The debug panel is built in every run of this scene.
        DebugPanels(canvas);
    }

    /// <summary>An inventory area ("SkillArea", ...) with its ChoiceButton and numbered buttons.</summary>
    static InventoryButtonUI[] Area(Transform parent, string name, string buttonName, int count, bool isSkill)
    {
        // The area carries the ChoiceButton. Buttons are numbered from 0, as in "SkillButton0".
        var area = Obj<ChoiceButton>(name, parent).transform;
        return Enumerable.Range(0, count).Select(i =>
        {
            var b = Btn(buttonName + i, area, "");
            Animators.Focus(b.gameObject);
            b.gameObject.AddComponent<ButtonOnFocus>();
            var ui = b.gameObject.AddComponent<InventoryButtonUI>().Set("textName", b.TextOf()).Set("iconItem", Img("Icon", b.transform));
            return isSkill ? ui.Set("textTimesOfUse", Label("Uses", b.transform)) : ui;
        }).ToArray();
    }

    /// <summary>
    /// Adds a "MapCheck" button to the window and gives it the shared back button along with the
    /// back caption.
    /// </summary>
    static void MapCheck(GameObject window, MapCheckBackButton back)
    {
        var check = Obj<MapCheckButton>("MapCheck", window.transform);
        check.Set("window", window).Set("backButton", back).Set("backButtonStr", "戻る");
        check.gameObject.AddComponent<Image>();
        check.gameObject.AddComponent<Button>().onClick.AddListener(check.OnPush);
        Label("Text", check.transform, "マップ確認");
    }

    /// <summary>
    /// Starts inactive. An Image and an EventTrigger sit next to TouchScreenUI on the same object.
    /// </summary>
    static TouchScreenUI TouchScreen(string name, Transform parent)
    {
        var go = Obj(name, parent, false);
        go.AddComponent<Image>();
        go.AddComponent<EventTrigger>();
        return go.AddComponent<TouchScreenUI>();
    }

    /// <summary>The figures and the owned objects' pictures (GameOverStatusUI, StatsStatusUI).</summary>
    static void StatusPanel(Component ui)
    {
        var t = ui.transform;
        // Field names are shared by GameOverStatusUI and StatsStatusUI. The relic count equals the
        // number of RELICS members.
        Func<string, int, Image[]> images = (n, count) => Enumerable.Range(0, count).Select(i => Img(n + i, t)).ToArray();
        ui.Set("hp", Label("HPMax", t)).Set("atk", Label("ATK", t)).Set("def", Label("DEF", t)).Set("equips", images("Equip", Defs.PLAYER_EQUIP_MAX))
            .Set("items", images("Item", Defs.PLAYER_ITEM_MAX)).Set("skills", images("Skill", Defs.PLAYER_SKILL_MAX)).Set("relics", images("Relic", Enum.GetValues(typeof(Defs.RELICS)).Length));
    }

    /// <summary>
    /// Sprites are named by the enum members. A name listed in blank becomes "transparent", so
    /// "none" in NoIcon gets no icon.
    /// </summary>
    static Sprite[] Sprites(Type names, params string[] blank)
    {
        return Enum.GetNames(names).Select(n => new Sprite(blank.Contains(n) ? "transparent" : n)).ToArray();
    }

    static void DebugPanels(Transform canvas)
    {
        var panel = Obj("Debug", canvas);
        var debugUI = panel.AddComponent<DebugUI>().Set("dropdown", Obj<Dropdown>("Objects", panel.transform));
        Btn("Add", panel.transform, "追加", debugUI.ItemAdd);
        Btn("Full", panel.transform, "全回復", debugUI.OnPushFull);
        Btn("Ad", panel.transform, "広告テスト", debugUI.OnPushAd);
        Btn("RemoveAdRemove", panel.transform, "広告削除を解除", debugUI.OnPushRemoveAdRemove);
        Btn("RandomEvent", panel.transform, "ランダムイベント", debugUI.DoEventRandom);
        var enemyUI = panel.AddComponent<DebugEnemyUI>().Set("dropdown", Obj<Dropdown>("Enemies", panel.transform));
        Btn("Fight", panel.transform, "戦闘", enemyUI.Fight);
        var save = panel.AddComponent<DebugSaveManager>();
        Btn("Save", panel.transform, "セーブ", save.OnDebugSave);
        Btn("Load", panel.transform, "ロード", save.OnDebugLoad);
        Obj<Text>("Memory", panel.transform).gameObject.AddComponent<MemoryDebugText>();
    }
}
