/*
 * Plays the main scene by tapping object paths, checking moves along the dungeon's path rows,
 * skill and item use under each mode, and buying into a full inventory. PathButtons lists the
 * active MoveButton objects. The first child text of each labels the room, and its CanvasGroup
 * alpha marks which row is live. Give hands objects to PlayerObjManager. AutoSave builds the save
 * file path under the data folder returned by Play.Start, so each save is detected by the file
 * existing.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The player's controls in the main scene: path buttons, inventory buttons and their modes.</summary>
public class ControlsTests
{
    /// <summary>
    /// These are prefixes that a slot index is appended to; Items + 1 is the second item slot.
    /// </summary>
    const string Skills = "Canvas/Inventory/SkillArea/SkillButton", Items = "Canvas/Inventory/ItemArea/ItemButton";

    /// <summary>
    /// Waits the host's settling time so UI opened by a direct call, not a tap, is in place before
    /// the screen is read.
    /// </summary>
    static void Wait() => Runtime.Wait(GameHost.SettleSeconds);

    /// <summary>The path buttons, front row first.</summary>
    static List<GameObject> PathButtons() => GameHost.All().Where(g => g.activeInHierarchy && g.GetComponent<MoveButton>() != null).ToList();

    static string Label(GameObject button) => button.transform.GetChild(0).GetComponent<Text>().text;

    static Skill NewSkill(int i) => new Skill(Resources.Load<SkillData>("SkillData").SkillParameterList[i]);
    static Item NewItem(int i) => new Item(Resources.Load<ItemData>("ItemData").ItemParameterList[i]);

    static void Give(params PlayerObj[] objs)
    {
        foreach (var obj in objs) Play.Managers<PlayerObjManager>().Add(obj);
    }

    static string AutoSave(string data) => Path.Combine(data, "SaveData", "AutoSave.dat");

    [Fact]
    public void WalkingTwoRoomsHealsTheWarriorMovesUpTheRowsRunsEachRoomAndSaves()
    {
        // GameHost.Start seeds Random afresh, so the seed goes in after it, before the dungeon is made.
        var data = Play.Start();
        Random.InitState(9);
        // Privacy, title, difficulty, job, confirm and start, tapped in the order the screens
        // appear.
        foreach (var path in new[] { "PrivacyWindow/OK", "Content/Start", "Difficulty/Normal", "Job/Warrior", "Decide", "Start" })
            Play.Tap("Canvas/" + path);
        Runtime.Wait(1f);
        var dungeon = Play.Managers<DungeonManager>();
        var player = Play.Player;
        // HP is set to 15 of 20 so each room's heal shows: 17 after the first room, 19 after the
        // second.
        player.ChangeHP(-5, Defs.DAMAGE_TYPE.normal);
        var rows = PathButtons();
        Assert.Equal(new[] { "ワーム", "ショップ", "ゴブリン", "ショップ", "ゴブリン" }, rows.Take(5).Select(Label));
        // Alpha 1 marks the two live front buttons, 0.4 the next row and 0.3 the one after.
        Assert.Equal(new[] { 1f, 1f, 0.4f, 0.4f, 0.4f, 0.3f }, rows.Take(6).Select(b => b.GetComponent<CanvasGroup>().alpha));

        // A button of the rows behind does nothing.
        Play.Tap(GameHost.PathOf(rows[3]));
        Assert.Equal(0, dungeon.DungeonPosition);

        // Right: the shop; the row behind, less its left end, comes to the front.
        Play.Tap(GameHost.PathOf(rows[1]));
        Assert.Equal(1, dungeon.DungeonPosition);
        Assert.Equal(17, player.GetHP());
        // No save is written while the shop is open; one appears only once the room is left.
        Assert.False(File.Exists(AutoSave(data)));
        // Nor does a front one seen through the map check while the room is open.
        Play.Tap("Canvas/ShopUI/MapCheck");
        Play.Tap(GameHost.PathOf(PathButtons()[0]));
        Assert.Equal(1, dungeon.DungeonPosition);
        Play.Tap("Canvas/MapCheckBack");
        Play.Tap("Canvas/ShopUI/Leave");
        Assert.True(File.Exists(AutoSave(data)));
        rows = PathButtons();
        Assert.Equal(new[] { "ショップ", "ゴブリン" }, rows.Take(2).Select(Label));
        Assert.Equal(new[] { 1f, 1f, 0.4f }, rows.Take(3).Select(b => b.GetComponent<CanvasGroup>().alpha));

        // Left: the other shop; the row behind, less its right end, comes to the front.
        var next = rows.Skip(2).Take(2).Select(Label).ToList();
        // Deleting the save lets the next File.Exists check prove that the second room saved
        // again.
        File.Delete(AutoSave(data));
        Play.Tap(GameHost.PathOf(rows[0]));
        Assert.Equal(2, dungeon.DungeonPosition);
        Assert.Equal(19, player.GetHP());
        Assert.NotNull(GameHost.Find("Canvas/ShopUI/Leave"));
        var look = GameHost.Look();
        Assert.Contains("text   Canvas/TopInfo/Level: 浅き洞", look);
        Assert.Contains("text   Canvas/TopInfo/Room: 2", look);
        Play.Tap("Canvas/ShopUI/Leave");
        Assert.True(File.Exists(AutoSave(data)));
        Assert.Equal(next, PathButtons().Take(2).Select(Label));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(0)]
    public void ASkillIsUsedInBattleAtOnceOrThroughItsBalloonAsTheShortPushSettingSays(int shortPush)
    {
        Play.NewRun();
        GameEnvironment.SetValue(GameEnvironment.EnvID.enableShortPush, shortPush);
        var skill = NewSkill(0);
        Give(skill);

        // Outside battle the balloon opens with its action disabled.
        Play.Tap(Skills + 0);
        Assert.Contains("button Canvas/Balloon/Yes [off]", GameHost.Look());
        Play.Tap("Canvas/Balloon/No");

        Play.Tap("Canvas/Debug/Fight");
        var battle = Play.Managers<BattleManager>();
        var enemy = battle.GetEnemy();
        int hp = enemy.GetHP();
        // The forecast under the skill button is read before use; afterwards the enemy's HP must
        // equal its old HP minus that number, and TurnNum becomes 1.
        var foresee = GameHost.Find(Skills + "0/Foresee/Value").GetComponent<Text>().text;
        Play.Tap(Skills + 0);
        if (shortPush == 0)
        {
            Assert.Equal(3, skill.GetTimesOfUse());
            Assert.Contains("text   Canvas/Balloon/Yes/Text: " + GameString.USE_BUTTON, GameHost.Look());
            Play.Tap("Canvas/Balloon/Yes");
        }
        Assert.Equal(2, skill.GetTimesOfUse());
        Assert.Equal(1, battle.TurnNum);
        Assert.Equal((hp - int.Parse(foresee)).ToString(), GameHost.Find("Canvas/Battle/Enemy/HP").GetComponent<Text>().text);

        while (GameHost.Find("Canvas/Battle/Fight") != null) Play.Tap("Canvas/Battle/Fight");
        // Once the battle is over, the forecast is gone from the skill button.
        Assert.Null(GameHost.Find(Skills + "0/Foresee"));
    }

    [Fact]
    public void WhileThePlayerCannotActTheSkillsShowCannotActAndStayUnused()
    {
        Play.NewRun();
        var skill = NewSkill(0);
        Give(skill);
        // Paralysis is added before the fight, so the player enters the battle unable to act.
        Play.Player.AddSkillEffect(new Effect(Defs.EFFECTS.paralyze, 0, 2));
        Play.Tap("Canvas/Debug/Fight");
        var look = GameHost.Look();
        Assert.Contains("text   " + Skills + "0/Foresee/Value: " + GameString.CANNOT_ACT, look);
        Assert.Contains("button " + Skills + "0 [off]", look);
        Play.Tap(Skills + 0);
        Assert.Contains("button Canvas/Balloon/Yes [off]", GameHost.Look());
        Assert.Equal(3, skill.GetTimesOfUse());
        // TurnNum 0 shows the tap did not spend a turn.
        Assert.Equal(0, Play.Managers<BattleManager>().TurnNum);
    }

    [Fact]
    public void AnItemIsUsedOutsideBattleOnlyIfAllowedInMoveAndAnyInBattle()
    {
        Play.NewRun();
        var player = Play.Player;
        var potion = NewItem(0);
        var strength = NewItem(11);
        Give(potion, strength);
        player.ChangeHP(-10, Defs.DAMAGE_TYPE.normal);

        // Item 11 is not allowed outside battle, so its balloon's Yes is off and the item stays in
        // its slot.
        Play.Tap(Items + 1);
        Assert.Contains("button Canvas/Balloon/Yes [off]", GameHost.Look());
        Play.Tap("Canvas/Balloon/No");
        Assert.Same(strength, player.GetItem(1));

        Play.Tap(Items + 0);
        Assert.Equal(20, player.GetHP());
        Assert.False(player.GetItem(0).IsValid());
        // An empty slot does nothing.
        Play.Tap(Items + 0);
        Assert.DoesNotContain("Canvas/Balloon/Yes", GameHost.Look());

        Play.Tap("Canvas/Debug/Fight");
        Play.Tap(Items + 1);
        // Used in battle, it raises ATK from 5 to 10.
        Assert.Equal(10, player.GetAtk());
        Assert.False(player.GetItem(1).IsValid());
    }

    /// <summary>
    /// The shop's own buttons can't reach this mode (a good of a full kind is not interactable and
    /// its balloon's Buy is disabled), so the pick is asked for through ShopUI.OnChoice.
    /// </summary>
    [Fact]
    public void AFullAreaBuysAGoodBySellingThePickedOne()
    {
        Play.NewRun();
        var player = Play.Player;
        var cookie = NewItem(3);
        Give(NewItem(0), cookie);
        var good = NewItem(11);
        // Runs a shop event directly with one good; the two items already held fill the item area,
        // which the disabled shop button shows.
        new DungeonEventShop(new List<PlayerObj> { good }).DoEvent(player);
        Wait();
        Assert.Contains("button Canvas/ShopUI/ShopButton(Clone) [off]", GameHost.Look());

        // Choosing the good directly switches to the sell-and-replace mode, which the touch guide
        // confirms.
        GameObject.Find("ShopUI").GetComponent<ShopUI>().OnChoice(good);
        Wait();
        Assert.Contains("text   Canvas/TouchGuide/Text: " + GameString.GUIDE_ITEM_SELL_REPLACE, GameHost.Look());
        Play.Tap(Items + 1);
        Assert.Same(good, player.GetItem(1));
        // 100 to start, plus 15 from selling the cookie, minus 30 for the good.
        Assert.Equal(100 + 15 - 30, player.Money);
        Assert.Null(GameHost.Find("Canvas/TouchScreen"));
        Assert.Contains("SOLD OUT", GameHost.Look());
    }
}
