/*
 * Checks launch and login through scripted GameRun sessions with canned replies: account login
 * into the home scene, a failed login, device login followed by binding an account, registration
 * that logs straight in, the poll that reloads user data when the server's day changes, and stairs
 * that work only in a two-floor house. Each test checks the requests sent (l/1, l/2, ud, pr/1 and
 * others) and the dumped scene nodes.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 1: launch, log in, reach the home scene with its toolbar.</summary>
public class StartTests
{
    [Fact]
    public void LoginWithAccountEntersTheHomeWithTheToolbarAndThePetsSkin()
    {
        // the server's clock tells night while the machine's tells day, and day while it tells night
        bool day = DateTime.Now.Hour >= 6 && DateTime.Now.Hour < 18;
        GameRun run = GameRun.Play(GameRun.Login + "dump Global/UserUi\ndump Global/100001_1\ndump Global/House/sky",
            GameRun.Ud(ud => ud["now_server_time"] = day ? "2024-05-02 21:30:00" : "2024-05-02 09:30:00"));
        // Account login sends l/1 with user tom and lt "0", followed by exactly one ud and one
        // at/1 request.
        JObject login = run.Sent("l/1").Single();
        Assert.Equal("tom", (string)login["u"]);
        Assert.Equal("0", (string)login["lt"]);
        Assert.Single(run.Sent("ud"));
        Assert.Single(run.Sent("at/1"));
        Assert.Contains("[Checker.ChkScene]", run.Output);
        Assert.Contains("entered Room", run.Output);
        string bar = run.DumpAfter("Global/UserUi");
        Assert.Contains("\"1000\"", bar);
        Assert.Contains("\"100/120\"", bar);
        string pet = run.DumpAfter("Global/100001_1");
        Assert.Contains("body [11300001]", pet);
        Assert.Contains("eye [11100001]", pet);
        Assert.Contains(day ? "sky [skyTtN]" : "sky [skyTt]", run.DumpAfter("Global/House/sky"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void FailedLoginShowsItsMessageAndStaysOnTheLoginScreen()
    {
        // An l/1 reply with rm "lf" shows the loginFalse text; no ud request follows and the room
        // is never entered.
        GameRun run = GameRun.Play(GameRun.Login + "dump Global/LoginUi/Msg", "{\"l/1\": {\"rm\": \"lf\"}}");
        Assert.Equal("Msg \"" + LocalLang.LoginAct.loginFalse + "\"", run.DumpAfter("Global/LoginUi/Msg").Trim());
        Assert.Empty(run.Sent("ud"));
        Assert.DoesNotContain("entered Room", run.Output);
    }

    [Fact]
    public void DeviceLoginThenBindingTheAccount()
    {
        GameRun run = GameRun.Play(
            "click Global/LoginUi/BtnDevice\nwait 30\nclick Global/FixUi/bangdingTt\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 5\n" +
            "type Global/LoginUi/Id newtom\ntype Global/LoginUi/Pw pw2\nclick Global/LoginUi/BtnBind\nwait 5\ndump Global/LoginUi/Msg",
            "{\"l/2\": {\"rm\": \"bs\"}}");
        // Device login sends lt "1" with no u but a non-empty uqr.
        JObject device = run.Sent("l/1").Single();
        Assert.Equal("1", (string)device["lt"]);
        Assert.Null(device["u"]);
        Assert.False(string.IsNullOrEmpty((string)device["uqr"]));
        Assert.Contains("entered Room", run.Output);
        JObject bind = run.Sent("l/2").Single();
        // Binding sends l/2 with regt "2" and the typed id and password, and the bs reply shows
        // bindOk.
        Assert.Equal("2", (string)bind["regt"]);
        Assert.Equal("newtom", (string)bind["u"]);
        Assert.Equal("pw2", (string)bind["p"]);
        Assert.Equal("Msg \"" + LocalLang.LoginAct.bindOk + "\"", run.DumpAfter("Global/LoginUi/Msg").Trim());
    }

    [Fact]
    public void RegisteringLogsInWithTheNewAccount()
    {
        GameRun run = GameRun.Play(
            "click Global/LoginUi/BtnReg\ntype Global/LoginUi/Id kit\ntype Global/LoginUi/Pw pw9\ntype Global/LoginUi/Nick Kitty\n" +
            "click Global/LoginUi/BtnGirl\nclick Global/LoginUi/BtnReg\nwait 30",
            "{\"l/2\": {\"i\": \"100001\", \"g\": \"kit_Kitty\", \"r\": \"pw9\"}}");
        // Registration sends the nickname as Base64 of its UTF-8 bytes, us 2 after BtnGirl, and
        // regt "0"; the login that follows uses the typed id kit and password pw9.
        JObject reg = run.Sent("l/2").Single();
        Assert.Equal(Convert.ToBase64String(Encoding.UTF8.GetBytes("Kitty")), (string)reg["n"]);
        Assert.Equal(2, (int)reg["us"]);
        Assert.Equal("0", (string)reg["regt"]);
        JObject login = run.Sent("l/1").Single();
        Assert.Equal("kit", (string)login["u"]);
        Assert.Equal("pw9", (string)login["p"]);
        Assert.Contains("entered Room", run.Output);
    }

    [Fact]
    public void ThePollAsksForTheUserDataAgainWhenTheServersDayChanges()
    {
        string sameDay = "{\"pr\": {\"online_time\": \"75\", \"cd\": \"2024-05-02 18:00:00\"}}";
        string nextDay = "{\"pr\": {\"online_time\": \"75\", \"cd\": \"2024-05-03 00:00:05\"}}";
        // On the same day, one poll brings a single ud; when cd is past midnight, the poll
        // triggers a second ud request.
        GameRun same = GameRun.Play(GameRun.Login + "wait 1800", sameDay);
        Assert.Single(same.Sent("pr/1"));
        Assert.Single(same.Sent("ud"));
        GameRun next = GameRun.Play(GameRun.Login + "wait 1800", nextDay);
        Assert.Equal(2, next.Sent("ud").Count);
        Assert.DoesNotContain("EXCEPTION", next.Output);
    }

    [Fact]
    public void TheStairsAndTheDoorSwitchFloorsOnlyInATwoFloorHouse()
    {
        string script = GameRun.Login + "click Global/FixUi/picStairs\ndump Global/House/m_upStairs\n" +
            "click Global/House/m_secondDoor\ndump Global/House/m_downStairs\ndump Global/MsgConfirmUI/Panel/Content";
        // Setting r 2 and lvl 30 in the user data gives a second floor, so both stairs are shown
        // on; the default house instead shows m_upStairs off and message 10276.
        GameRun twoFloors = GameRun.Play(script, GameRun.Ud(ud => { ud["d"]["r"] = 2; ud["upda"]["lvl"] = 30; }));
        Assert.Equal("m_upStairs", twoFloors.DumpAfter("Global/House/m_upStairs").Trim());
        Assert.Equal("m_downStairs", twoFloors.DumpAfter("Global/House/m_downStairs").Trim());
        GameRun oneFloor = GameRun.Play(script);
        Assert.StartsWith("m_upStairs (off)", oneFloor.DumpAfter("Global/House/m_upStairs").Trim());
        Assert.Contains(MsgManager.GetMsgContent("10276"), oneFloor.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
    }
}
