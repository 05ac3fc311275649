/*
 * Each test logs in, acts, and passes one canned reply through GameRun.Bag or GameRun.Ud, then
 * checks that the request went out once and that the UI dumps took over what the reply brought.
 * The bag tests cover an opened chest, a hatched egg and a tree's gain; the coin test shows the
 * server's money replacing the local count; the property test shows that the server's setting is
 * the one shown on reopening.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// The replies of the bag ("b"), coin ("c") and player property ("up") messages, each run from the
/// start: what the reply brings is taken over.
/// </summary>
public class RepliesTests
{
    // ---- "b" ----

    [Fact]
    public void AnOpenedChestsItemGoesIntoTheBagAndTheChestLeavesIt()
    {
        // Clicking the chest in the room sends "b/1", and the reply's "bd" array names what came
        // out, three of item 20910003 at idx 9.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/itemTier/50300001_4\nwait 60\ndump Global/itemTier\n"
            + "dump Global/TipDlg/Panel/Content\nclick Global/RMenuUi/picBoxC\nwait 20\ndump Global/CatShopUI/t_goodsLVParent",
            GameRun.Bag("[{\"i\":\"50300001\",\"idx\":\"4\",\"n\":1}]", "{\"b/1\":{\"bd\":[{\"i\":\"20910003\",\"idx\":\"9\",\"n\":3}]}}"));
        Assert.Single(run.Sent("b/1"));
        // the chest is out of the bag, so it is not put back in the room when it has opened
        Assert.DoesNotContain("50300001_4", run.DumpAfter("Global/itemTier"));
        Assert.Contains("Honey bone x3", run.DumpAfter("Global/TipDlg/Panel/Content"));
        // The new item is listed in the bag under its key "20910003_9".
        Assert.Contains("  20910003_9\n", run.DumpAfter("Global/CatShopUI/t_goodsLVParent"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ACrackedEggIsUsedUpAndWhatHatchedIsInTheBag()
    {
        const string egg = "NActEgg/NActEgg";
        // Thirty-one taps of the egg, each followed by a wait; the test expects the egg to have
        // cracked by then.
        string taps = string.Concat(Enumerable.Repeat("click " + egg + "/tfEgg\nwait 1\n", 31));
        GameRun run = GameRun.Play(GameRun.Login + "click Global/RMenuUi/picBoxC\nwait 20\n"
            + "click Global/CatShopUI/t_goodsLVParent/20d10001_11\nwait 10\n" + taps + "wait 5\ndump " + egg + "\n"
            + "dump Global/CatShopUI/t_goodsLVParent",
            GameRun.Bag("[{\"i\":\"20d10001\",\"idx\":\"11\",\"n\":1}]", "{\"b/1\":{\"bd\":{\"i\":\"20a10003\",\"idx\":\"12\",\"n\":1}}}"));
        Assert.Single(run.Sent("b/1"));
        // EGG_HAVE is formatted with 0, so no eggs are left.
        Assert.Contains("txtEggHave \"" + string.Format(LocalLang.EGG_HAVE, 0) + "\"", run.DumpAfter(egg));
        string bag = run.DumpAfter("Global/CatShopUI/t_goodsLVParent");
        Assert.DoesNotContain("20d10001_11", bag);
        Assert.Contains("  20a10003_12\n", bag);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheChristmasTreesGainDropsTheCoinsWonWhichAreCountedForTheTree()
    {
        const string tree = "Global/paintTier/40430003_6";
        // The "b/10" reply gives ttlm 20, which is expected to drop two coins of 10; one of them
        // is clicked, so "c/2" reports v 10 and item_name_dog 0.
        GameRun run = GameRun.Play(GameRun.Login + "wait 200\nclick " + tree + "\nwait 2\nclick " + tree + "/ChristmasUI/btnGain\nwait 30\n"
            + "dump Global/itemTier\nclick Global/itemTier/50110003\nwait 30\nclick Global/FixUi/yardTt\nwait 60",
            GameRun.Bag("[{\"i\":\"40430003\",\"idx\":\"6\",\"n\":1,\"p\":\"9_0_1\",\"fi\":1}]", "{\"b/10\":{\"ttlm\":20}}"));
        // 20 coins: two gold coins of 10, one picked
        Assert.Equal(2, run.DumpAfter("Global/itemTier").Split('\n').Count(l => l.Trim().StartsWith("50110003")));
        JObject told = run.Sent("c/2").Single();
        Assert.Equal(10, (int)told["v"]);
        Assert.Equal(0, (int)told["item_name_dog"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // ---- "c" ----

    [Fact]
    public void TheMoneyTheServerCountedForThePickedCoinsIsShown()
    {
        // Picking the coin shows 1010 locally, 1000 + 10; going to the yard then brings the "c/2"
        // reply with gm 1234, which replaces it.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/paintTier/40800001_1/money\nwait 5\nclick Global/itemTier/50110003\nwait 30\n"
            + "dump Global/UserUi\nclick Global/FixUi/yardTt\nwait 60\ndump Global/UserUi",
            GameRun.Bag("[{\"i\":\"40800001\",\"idx\":\"1\",\"n\":1,\"p\":\"4_2_1\",\"fi\":1,\"st\":1,\"sl\":0}]", "{\"c/2\":{\"md\":{\"gm\":1234}}}"));
        Assert.Contains("\"1010\"", run.DumpAfter("Global/UserUi"));
        Assert.Equal(10, (int)run.Sent("c/2").Single()["v"]);
        // Only the text from the last dump onward is checked, so the earlier 1010 does not count.
        string after = run.Output.Substring(run.Output.LastIndexOf("> dump Global/UserUi"));
        Assert.Contains("\"1234\"", after);
        Assert.DoesNotContain("\"1010\"", after);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // ---- "up" ----

    [Fact]
    public void TheMessageSettingTheServerKeepsIsTheOneShownNextTime()
    {
        // the friend card (cfe) runs: the robot shows
        string replies = GameRun.Ud(ud => ud["upda"]["cfe"] = "2024-06-01 00:00:00", "{\"up/11\": {\"upda\":{\"mfrdlmsg\":0}}}");
        // The click on txtBtn sends mfrdlmsg 1, but the "up/11" reply keeps 0; on reopening, the
        // button shows the allow text for the server's 0 rather than the forbid text shown right
        // after the click.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/UserUi/picRobot0\nwait 5\nclick Global/RobotUI/txtBtn\ndump Global/RobotUI/txtBtn\n"
            + "click Global/RobotUI/btnClose\nwait 5\nclick Global/UserUi/picRobot0\nwait 5\ndump Global/RobotUI/txtBtn", replies);
        Assert.Equal(1, (int)run.Sent("up/11").Single()["mfrdlmsg"]);
        Assert.Contains(LocalLang.FORBID_STRANGER_MSG, run.DumpAfter("Global/RobotUI/txtBtn"));
        string after = run.Output.Substring(run.Output.LastIndexOf("> dump Global/RobotUI/txtBtn"));
        Assert.Contains(LocalLang.ALLOW_STRANGER_MSG, after);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }
}
