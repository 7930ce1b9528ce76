/*
 * Checks random events: the rest room reached by a tap, the weighted draw of events by rank and
 * flags, and each event's choices and their outcomes. Open starts an event as a room does. It
 * rolls the event's values for the rank, fires OnHappen, hands the event to GameManager, waits for
 * the window and returns the screen text. HasSkull and AddSkull read and give the relic that the
 * skull events depend on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using StandIn;
using UnityEngine;
using Xunit;

public class EventTests
{
    /// <summary>Opens the event's window as a room does, and returns the screen.</summary>
    static string Open(IEvent ev, int rank)
    {
        ev.UpdateRandomValue(Play.Player, rank);
        ev.OnHappen(Play.Player);
        Play.Managers<GameManager>().EnterRandomEvent(ev);
        Runtime.Wait(1f);
        return GameHost.Look();
    }

    static bool HasSkull => Play.Player.CharacterRelics.Exists(r => r.GetID() == (int)Defs.RELICS.cursed_skull);

    static void AddSkull() => Play.Managers<PlayerObjManager>().Add(new Relic(Resources.Load<RelicData>("RelicData").RelicParameterList[23]));

    [Fact]
    public void ARestRoomHealsAndThePriestGetsAStatusBoostAfterIt()
    {
        Play.NewRun("Normal", "Priest");
        Play.Tap("Canvas/TipsUI/Window/Close");
        var player = Play.Player;
        // HP down by 9, to match the 9 in the first choice's text.
        player.ChangeHP(-9, Defs.DAMAGE_TYPE.gameEvent);
        var room = GameHost.Find("Canvas/Dungeon").transform.GetChild(0).gameObject;
        // The first room gets a rank 1 heal event before it is tapped, so the test does not depend
        // on the dungeon roll.
        room.GetComponent<MoveButton>().SetDungeonEvent(new DungeonEventRandom(Defs.RANDOM_EVENT_ID.Heal, 1));
        Play.Tap(GameHost.PathOf(room));

        var look = GameHost.Look();
        Assert.Contains("Window/Title: 休憩", look);
        Assert.Contains("button Canvas/EventUI/Window/Choice0\n", look);
        Assert.Contains("Choice0/Desc: HPを9回復する", look);
        Assert.Contains("Choice1/Desc: 最大HPが2上昇", look);
        Assert.Contains("button Canvas/EventUI/Window/Choice2 [off]", look);

        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.Equal(player.GetHPMax(), player.GetHP());
        Assert.Null(GameHost.Find("Canvas/EventUI/Window"));
        // The priest's extra: three status-boost choices follow the heal.
        Assert.Equal(3, GameHost.Look().Split('\n').Count(l => l.StartsWith("text   Canvas/RewardUI/RewardButton") && l.EndsWith("Name: 能力値上昇")));
    }

    [Fact]
    public void EventsHappenByRankAndFlagsWeightedByTheirRatio()
    {
        UnityEngine.Random.InitState(3);
        Play.NewRun();
        var player = Play.Player;
        // Counts how often each event name comes up in 2600 draws at a rank; wide ranges absorb
        // the randomness.
        Func<int, Dictionary<string, int>> draw = rank => Enumerable.Range(0, 2600).Select(_ => Play.Managers<EventManager>().GetEventRandom(player, rank).GetName())
            .GroupBy(n => n).ToDictionary(g => g.Key, g => g.Count());

        // Rank 1 offers three events, rank 2 six, rank 3 nine and rank 4 ten; one event takes
        // about 54 to 66 percent of rank 1 draws.
        var low = draw(1);
        Assert.Equal(new[] { "井戸", "突然の閃き", "金貨の山" }, low.Keys.OrderBy(n => n));
        Assert.InRange(low["金貨の山"], 1400, 1720);
        Assert.Equal(6, draw(2).Count);
        Assert.Equal(9, draw(3).Count);
        var mid = draw(4);
        Assert.Equal(10, mid.Count);
        Assert.InRange(mid["黄金の骸骨"], 140, 260);
        Assert.DoesNotContain("宝物庫と罠", draw(7).Keys);

        // With the flag and the relic held, one event stays out of the rank 4 draw until money
        // rises by 100, and another event then drops out.
        player.eventFlags.Add(Defs.EVENT_FLAG.cursed_skull);
        AddSkull();
        Assert.DoesNotContain("呪術師", draw(4).Keys);
        player.ChangeMoney(100);
        var cursed = draw(4);
        Assert.DoesNotContain("黄金の骸骨", cursed.Keys);
        Assert.InRange(cursed["呪術師"], 320, 480);
    }

    [Fact]
    public void ChoicesAreHeldUntilThePlayerMeetsThemAndDoWhatTheySay()
    {
        Play.NewRun();
        Play.Tap("Canvas/TipsUI/Window/Close");
        var player = Play.Player;

        var look = Open(new EventTreasurePoison(), 2);
        Assert.Contains("Choice2 [off]", look);
        Assert.Contains("Choice2/Desc: 40のダメージを受ける / 金400を得る", look);
        Play.Tap("Canvas/EventUI/Window/Choice1");
        // State carries from event to event. After this choice HP is 10 and money 250; the stone
        // trap then leaves HP 1 and DEF 4 for the checks that follow.
        Assert.Equal((10, 250), (player.GetHP(), player.Money));

        look = Open(new EventStoneFallTrap(), 3);
        Assert.Contains("Choice1 [off]", look);
        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.Equal((1, 4), (player.GetHP(), player.GetDef()));

        look = Open(new EventRustyTreasure(), 1);
        Assert.Contains("Choice1 [off]", look);
        // Raising HP to 11 enables the second rusty-treasure choice, which costs 5 HP and offers
        // one reward.
        player.ChangeHP(10, Defs.DAMAGE_TYPE.heal);
        Assert.DoesNotContain("Choice1 [off]", Open(new EventRustyTreasure(), 1));
        Play.Tap("Canvas/EventUI/Window/Choice1");
        Assert.Equal(6, player.GetHP());
        Assert.Single(GameHost.Look().Split('\n'), l => l.StartsWith("button Canvas/RewardUI/RewardButton"));
        Play.Tap("Canvas/RewardUI/Skip");
        Play.Tap("Canvas/Balloon/Yes");

        Assert.Contains("Choice1 [off]", Open(new EventUnbush(), 2));
        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.Contains(Defs.EVENT_FLAG.unbushed, player.eventFlags);
        Assert.NotNull(GameHost.Find("Canvas/Battle/Fight"));
        Assert.True(new ChoiceUnbushDodge().IsAvailable(player));

        // Disenchant's second choice is off until the skull is held. Taking the skull raises money
        // from 250 to 550, and disenchanting then removes it for 200.
        Assert.Contains("Choice1 [off]", Open(new EventDisenchant(), 4));
        Open(new EventCursedSkull(), 4);
        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.True(HasSkull && player.Money == 550);
        // Once the skull is held, its event no longer happens.
        Assert.False(new EventCursedSkull().IsHappen(player, 4));
        Open(new EventDisenchant(), 4);
        Play.Tap("Canvas/EventUI/Window/Choice1");
        Assert.False(HasSkull);
        Assert.Equal(350, player.Money);
        Assert.Null(GameHost.Find("Canvas/EventUI/Window"));
    }

    [Fact]
    public void TheGuardiansTreasureFollowsTheFightWithIt()
    {
        Walk.Strong("Normal", "Warrior");
        Play.Tap("Canvas/TipsUI/Window/Close");
        Open(new EventGuardian(), 3);
        Play.Tap("Canvas/EventUI/Window/Choice1");
        Assert.NotNull(GameHost.Find("Canvas/Battle/Fight"));

        // The guardian fight is played on until the window with this title appears; its first
        // choice offers three rewards.
        Walk.Until("Title: 手を伸ばした");
        Play.Tap("Canvas/EventUI/Window/Choice0");
        Assert.Equal(3, GameHost.Look().Split('\n').Count(l => l.StartsWith("button Canvas/RewardUI/RewardButton")));
    }

    [Fact]
    public void ThinkingRestoresHalfASkillsUsesOrIsCancelled()
    {
        Play.NewRun();
        Play.Tap("Canvas/TipsUI/Window/Close");
        var skill = new Skill(Resources.Load<SkillData>("SkillData").SkillParameterList[0]);
        Play.Managers<PlayerObjManager>().Add(skill);
        // The third choice stays off while the skill is unused; three uses bring it to 0 and
        // enable the choice.
        Assert.Contains("Choice2 [off]", Open(new EventHeal(), 1));
        skill.CountTimesOfUse();
        skill.CountTimesOfUse();
        skill.CountTimesOfUse();

        Assert.DoesNotContain("Choice2 [off]", Open(new EventHeal(), 1));
        Play.Tap("Canvas/EventUI/Window/Choice2");
        Assert.NotNull(GameHost.Find("Canvas/TouchGuide/Text"));
        // Tapping the touch screen cancels the pick and returns to the window, with the skill
        // still at 0.
        Play.Tap("Canvas/TouchScreen");
        Assert.Null(GameHost.Find("Canvas/TouchScreen"));
        Assert.NotNull(GameHost.Find("Canvas/EventUI/Window/Choice2"));
        Assert.Equal(0, skill.GetTimesOfUse());

        Play.Tap("Canvas/EventUI/Window/Choice2");
        // Picking the skill brings its uses from 0 to 2, closes the event and lets movement
        // resume.
        Play.Tap("Canvas/Inventory/SkillArea/SkillButton0");
        Assert.Equal(2, skill.GetTimesOfUse());
        Assert.Null(GameHost.Find("Canvas/EventUI/Window"));
        Assert.True(Play.Managers<GameManager>().IsAllowMoveButton());
    }
}
