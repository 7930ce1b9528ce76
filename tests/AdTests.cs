/*
 * Drives a fresh run through taps and direct calls to check when banner and interstitial ads are
 * shown or held back, with the log captured by Play.Printed as the evidence. LastBanner takes the
 * last banner state line from a capture, and Interstitials counts interstitial lines. The reward
 * video marks ads as removed, and that state is later read from a date kept in PlayerPrefs. The
 * banner is hidden per key, so it shows again only once every key that hid it has released it.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class AdTests
{
    /// <summary>
    /// Last throws when no line starts with the banner prefix, so each capture passed here must
    /// print at least one banner state; Trim drops trailing whitespace such as a carriage return.
    /// </summary>
    static string LastBanner(string seen) => seen.Split('\n').Last(l => l.StartsWith("[ad] banner")).Trim();

    static int Interstitials(string seen) => seen.Split('\n').Count(l => l.StartsWith("[ad] interstitial"));

    [Fact]
    public void TheRewardVideoRemovesAdsSoTheBannerStaysHiddenAfterABattle()
    {
        Play.NewRun();
        Play.Tap("Canvas/InGameShopButton");
        Assert.Contains("button Canvas/InGameShop/Window/ShowAd\n", GameHost.Look());
        Play.Tap("Canvas/InGameShop/Window/ShowAd");
        Assert.Contains("button Canvas/InGameShop/Window/ShowAd [off]", GameHost.Look());
        Assert.Contains("Canvas/InGameShop/Window/Reason: 既に広告が消去されています。", GameHost.Look());
        Play.Tap("Canvas/InGameShop/Window/Close");

        // Fixes the random rolls so the debug fight below plays out the same way on every run.
        UnityEngine.Random.InitState(3);
        Assert.Equal("[ad] banner hidden", LastBanner(Play.Printed(() => Play.Tap("Canvas/Debug/Fight"))));
        var seen = Play.Printed(() =>
        {
            // At most ten Fight taps, stopping early once the Fight button is gone; the skip loop
            // then declines each reward offered and answers Yes to the confirm balloon.
            for (int i = 0; i < 10 && GameHost.Find("Canvas/Battle/Fight") != null; i++) Play.Tap("Canvas/Battle/Fight");
            while (GameHost.Find("Canvas/RewardUI/Skip") != null)
            {
                Play.Tap("Canvas/RewardUI/Skip");
                Play.Tap("Canvas/Balloon/Yes");
            }
        });
        Assert.True(Play.Managers<GameManager>().IsAllowMoveButton());
        Assert.DoesNotContain("[ad] banner shown", seen);
    }

    [Fact]
    public void TheBannerShowsOnlyOnceEveryKeyThatHidItShowsItAgain()
    {
        Play.NewRun();
        Assert.Equal("[ad] banner hidden", LastBanner(Play.Printed(() =>
        {
            BannerUI.SetShowAd(true, "GameManager");  // as the walk does: a run left in battle keeps its key
            // Hiding twice under key A counts once, so a single show from A releases it, while B
            // still keeps the banner hidden.
            BannerUI.SetShowAd(false, "A");
            BannerUI.SetShowAd(false, "A");
            BannerUI.SetShowAd(false, "B");
            BannerUI.SetShowAd(true, "A");
        })));
        // The banner shows only once B releases as well.
        Assert.Equal("[ad] banner shown", LastBanner(Play.Printed(() => BannerUI.SetShowAd(true, "B"))));
    }

    [Fact]
    public void EverySecondInterstitialRequestShowsTheAdAndEachGoesOnOnce()
    {
        Play.NewRun();
        int goneOn = 0;
        // Four requests in a row, each reduced to whether an interstitial line was printed; the
        // callback must run for every request, shown or not.
        var shown = Enumerable.Range(0, 4).Select(_ => Interstitials(Play.Printed(() => AddIDGetter.RequestInterstitialAd(() => goneOn++))) > 0).ToArray();
        Assert.Equal(new[] { false, true, false, true }, shown);
        Assert.Equal(4, goneOn);
    }

    [Theory]
    [InlineData(-23, true)]
    [InlineData(-25, false)]
    [InlineData(1, false)]
    public void AdsStayRemovedForADayAfterTheReward(int hours, bool removed)
    {
        Play.NewRun();
        // Invariant culture makes the stored date independent of the device culture. -23 hours is
        // within a day and reads as removed; -25 hours is past it, and +1 hour lies ahead, so both
        // read as not removed.
        PlayerPrefs.SetString("REMOVE_AD_DATE", DateTime.Now.AddHours(hours).ToString(CultureInfo.InvariantCulture));
        // Resetting the count fixes where this request falls in the alternation, so a case without
        // removal prints exactly one interstitial.
        PlayerPrefs.SetInt("AD_SHOW_COUNT", 0);
        bool goneOn = false;
        var seen = Play.Printed(() => AddIDGetter.RequestInterstitialAd(() => goneOn = true));
        Assert.True(goneOn);
        Assert.Equal(removed ? 0 : 1, Interstitials(seen));

        string reason = "";
        Assert.Equal(!removed, AddIDGetter.IsAbleToShowRewardAd(ref reason));
        Assert.Equal(removed ? "既に広告が消去されています。" : "", reason);
    }

    [Fact]
    public void AdsStayRemovedWhenTheDeviceLanguageChangesAfterTheReward()
    {
        Play.NewRun();
        var culture = CultureInfo.CurrentCulture;
        try
        {
            // The reward is taken under one culture and checked under another, so the stored date
            // must read back whatever the current culture is.
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            Play.Tap("Canvas/InGameShopButton");
            Play.Tap("Canvas/InGameShop/Window/ShowAd");
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            Assert.True(AddIDGetter.IsAdRemoved());
        }
        finally { CultureInfo.CurrentCulture = culture; }
    }
}
