/*
 * Starts against a server reporting version 2.0 and checks that the login screen appears between
 * 1.9 and 2.1 seconds in, with an update toast, no exception and neither the registration nor the
 * message panel.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheGameStartsOnTheLoginScreenAfterCheckingTheVersion()
    {
        using Play play = new Play(version: "2.0");
        Assert.DoesNotContain("Panel/optBar/login", play.Do("wait 1.9") + play.Do("screen"));

        string shown = play.Do("wait 0.2") + play.Do("screen");
        Assert.Contains("[toast] 当前服务器版本为2.0，请更新！", shown);
        Assert.DoesNotContain("[exception]", shown);
        Assert.Contains("Panel/optBar/login [Button]", shown);
        Assert.Contains("Panel/inputPannel/password/InputField [InputField]", shown);
        Assert.DoesNotContain("RegistPanel/", shown);
        Assert.DoesNotContain("messagPannel/", shown);
    }
}
