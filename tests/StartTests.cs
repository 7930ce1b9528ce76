using Xunit;

public class StartTests
{
    [Fact]
    public void FirstStartAsksConsentOnceThenOpensTheTitle()
    {
        var data = Play.Start();
        Assert.Equal("privacy", Play.Scene);
        Assert.NotNull(GameHost.Find("Canvas/PrivacyWindow/OK"));

        Play.Tap("Canvas/PrivacyWindow/OK");
        Assert.Equal("title", Play.Scene);
        Assert.NotNull(GameHost.Find("Canvas/Content/Start"));
        Assert.Null(GameHost.Find("Canvas/Content/Continue"));

        Play.Start(data);
        Assert.Equal("title", Play.Scene);
    }
}
