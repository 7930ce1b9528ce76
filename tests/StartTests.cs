/*
 * Covers the first launch: the privacy consent window, the title screen it leads to, and whether
 * consent is kept across starts on the same stored data. The last test checks what Look shows
 * right after a scene loads.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartAsksConsentOnceThenOpensTheTitle()
    {
        // The returned data is passed to the second Start below, to start again on the same stored
        // state.
        var data = Play.Start();
        Assert.Equal("privacy", Play.Scene);
        Assert.NotNull(GameHost.Find("Canvas/PrivacyWindow/OK"));

        Play.Tap("Canvas/PrivacyWindow/OK");
        Assert.Equal("title", Play.Scene);
        Assert.NotNull(GameHost.Find("Canvas/Content/Start"));
        // A first start offers no Continue.
        Assert.Null(GameHost.Find("Canvas/Content/Continue"));

        Play.Start(data);
        Assert.Equal("title", Play.Scene);
    }

    [Fact]
    public void NgOnThePrivacyWindowEndsTheProgramWithoutConsentSoTheNextStartAsksAgain()
    {
        var data = Play.Start();
        // Tapping NG gives a null result from Run and leaves PRIVACY_OK_VER1 at 0.
        Assert.Null(GameHost.Run("tap Canvas/PrivacyWindow/NG"));
        Assert.Equal(0, UnityEngine.PlayerPrefs.GetInt("PRIVACY_OK_VER1"));

        Play.Start(data);
        Assert.Equal("privacy", Play.Scene);
    }

    [Fact]
    public void ALookRightAfterALoadShowsTheSceneAsItsStartsAndFirstUpdateLeftIt()
    {
        Play.Start();
        Play.Tap("Canvas/PrivacyWindow/OK");
        Play.Tap("Canvas/Content/Start");
        Play.Tap("Canvas/Decide");
        // The Look taken right after the tap already shows the loaded scene, not a loading text.
        Assert.DoesNotContain("Now Loading", GameHost.Look());
        Play.Tap("Canvas/Start");
        Assert.Contains("text   Canvas/Player/HP: 20", GameHost.Look());
    }
}
