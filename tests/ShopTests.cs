/*
 * Plays one visit to the shop room with a fixed stock of three goods and the getSale relic. It
 * follows the player's money through two purchases, one sale and a refused purchase, then leaves
 * to the dungeon. Held is how the test sees goods that cannot be bought: a button listed as off in
 * the Look text.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The shop room.</summary>
public class ShopTests
{
    /// <summary>
    /// Matches only the exact Look line for a disabled button, so both an enabled button and a
    /// missing one give false.
    /// </summary>
    static bool Held(string path) => GameHost.Look().Contains("button " + path + " [off]");

    [Fact]
    public void TheShopSellsAtThePriceAfterRelicsHoldsWhatCannotBeBoughtSellsAndLeaves()
    {
        Play.NewRun("Normal", "Rogue");
        var player = Play.Player;
        var potion = Resources.Load<ItemData>("ItemData").ItemParameterList[0];
        // The relic is added before the event starts, so the listed prices already carry its
        // discount.
        player.AddRelic(new Relic(Resources.Load<RelicData>("RelicData").RelicParameterList[(int)Defs.RELICS.getSale]));
        var goods = new List<PlayerObj>
        {
            new Item(potion),
            new Skill(Resources.Load<SkillData>("SkillData").SkillParameterList[0]),
            new Equip(Resources.Load<EquipData>("EquipData").EquipParameterList[3]),
        };
        new DungeonEventShop(goods).DoEvent(player);

        const string shop = "Canvas/ShopUI/ShopButton(Clone)";
        // 30, 40 and 60 gold, a fifth off with the bargain book.
        Assert.Equal(new[] { "24", "32", "48" }, new[] { Play.Text(shop + "/Cost"), Play.Text(shop + "@2/Cost"), Play.Text(shop + "@3/Cost") });

        // "@2" is the second cloned shop button, the skill at 32 gold.
        Play.Tap(shop + "@2");
        // 100 − 32 leaves 68.
        Assert.Equal(68, player.Money);
        Assert.Equal("渾身斬り", Play.Text("Canvas/Inventory/SkillArea/SkillButton0/Text"));
        Assert.NotNull(GameHost.Find("Canvas/ShopUI/SoldOut(Clone)"));
        Assert.True(Held(shop + "@2"));

        Play.Tap(shop + "@3");
        // 68 − 48 leaves 20.
        Assert.Equal(20, player.Money);
        // 20 gold is below the potion's 24, so its button is off.
        Assert.True(Held(shop));

        // Selling the sword brings half its list price.
        Play.Tap("Canvas/ShopUI/Sell");
        Play.Tap("Canvas/Inventory/EquipArea/EquipButton0");
        // 20 plus half of 60 gives 50.
        Assert.Equal(50, player.Money);
        Assert.False(player.GetEquip(0).IsValid());
        Assert.Null(GameHost.Find("Canvas/TouchScreen"));
        // With 50 gold the potion is affordable again.
        Assert.False(Held(shop));

        // With no room for another item the potion is held: its balloon cannot buy it.
        var pom = Play.Managers<PlayerObjManager>();
        pom.Add(new Item(potion));
        pom.Add(new Item(potion));
        // Lets one frame pass so the shop buttons take in the full inventory.
        StandIn.Runtime.Frame();
        Assert.True(Held(shop));
        Play.Tap(shop);
        Assert.True(Held("Canvas/Balloon/Yes"));
        // The refused purchase leaves the money unchanged.
        Assert.Equal(50, player.Money);

        Play.Tap("Canvas/Balloon/No");
        Play.Tap("Canvas/ShopUI/Leave");
        Assert.Null(GameHost.Find("Canvas/ShopUI"));
        Assert.NotNull(GameHost.Find("Canvas/Dungeon"));
        Assert.True(Play.Managers<GameManager>().IsAllowMoveButton());
    }
}
