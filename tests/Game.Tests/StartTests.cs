using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 1: launch, log in, reach the home scene with its toolbar.</summary>
public class StartTests
{
    [Fact]
    public void LoginWithAccountEntersTheHomeWithTheToolbar()
    {
        GameRun run = GameRun.Play(GameRun.Login + "dump Global/UserUi");
        JObject login = run.Sent("l/1").Single();
        Assert.Equal("tom", (string)login["u"]);
        Assert.Equal("0", (string)login["lt"]);
        Assert.Single(run.Sent("ud"));
        Assert.Contains("[Checker.ChkScene]", run.Output);
        Assert.Contains("entered Room", run.Output);
        string bar = run.DumpAfter("Global/UserUi");
        Assert.Contains("\"1000\"", bar);
        Assert.Contains("\"100/120\"", bar);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void FailedLoginShowsItsMessageAndStaysOnTheLoginScreen()
    {
        GameRun run = GameRun.Play(GameRun.Login + "dump Global/LoginUi/Msg", "{\"l/1\": {\"rm\": \"lf\"}}");
        Assert.Equal("\"" + LocalLang.LoginAct.loginFalse + "\"", run.DumpAfter("Global/LoginUi/Msg").Trim().Substring("Msg ".Length));
        Assert.Empty(run.Sent("ud"));
        Assert.DoesNotContain("entered Room", run.Output);
    }
}
