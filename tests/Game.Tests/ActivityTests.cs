/*
 * Drives the event window, the prize wheel, the egg and the task and achievement panels by running
 * scripts of newline-separated commands (click, type, drag, wait, dump, pos) through GameRun.Play,
 * then checks what went to the server and how the screen looked. Scripts are strung together from
 * shared command constants. An optional second argument adds reply data, built with GameRun.Bag or
 * GameRun.Ud or given as raw JSON. Sent gives the JSON bodies sent under a route, DumpAfter the
 * text tree a dump printed, and After the lines printed after a command; each test also requires
 * that no EXCEPTION appears in the output.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 7: the event window, the draws, tasks and achievements.</summary>
public class ActivityTests
{
    /// <summary>
    /// Each event-window test starts from the user bar's activity picture.
    /// </summary>
    const string OpenWindow = "click Global/UserUi/picActivity\nwait 10\n";
    const string Rows = "Global/CommonActivityUI/RechargePage/rechargeItemTf";
    const string Cards = "Global/CommonActivityUI/ExchangePage/tfExchage";
    const string ToPark = "click Global/FixUi/parkTt\nwait 60\n";
    /// <summary>
    /// The wheel is only reached through the park: enter it, open the park menu, then pick the
    /// lottery.
    /// </summary>
    const string OpenWheel = ToPark + "click Global/FixUi/picMenuParkOpen\nwait 10\nclick Global/FixUi/picLottery\nwait 10\n";
    /// <summary>
    /// A spin is started and then confirmed in the tip dialog, so the spend happens only after
    /// BtnOk.
    /// </summary>
    const string Spin = "click Global/NActivity/m_btn_start\nwait 2\nclick Global/TipDlg/Panel/BtnOk\nwait 5\n";
    const string Egg = "NActEgg/NActEgg";

    [Fact]
    public void EventWindowLoadsTheEventAndClaimsARechargeReward()
    {
        // The second Bag argument replaces the claim's reply so that its reward entry holds 3 of
        // the item the bag holds 2 of; the x1 in the tip checked below is that difference, 3 - 2.
        GameRun run = GameRun.Play(GameRun.Login + OpenWindow + "dump Global/CommonActivityUI/InfoPage\n"
            + "drag Global/CommonActivityUI/InfoPage/textContent Global/FixUi/yardTt\npos Global/CommonActivityUI/InfoPage/draggableCamera\n"
            + "click Global/CommonActivityUI/tab2\nwait 2\ndump Global/CommonActivityUI/RechargePage\n"
            + "click " + Rows + "/rechargeitem2/btnReceive\nwait 10\ndump " + Rows + "/rechargeitem2\ndump Global/TipDlg/Panel/Content",
            GameRun.Bag("[{\"i\":\"20910003\",\"idx\":\"3\",\"n\":2}]", "{\"timelimit_activity/2\":{\"bd\":{\"i\":\"20910003\",\"idx\":\"3\",\"n\":3}}}"));
        // Opening the window asks for the event once.
        Assert.Single(run.Sent("timelimit_activity/1"));
        Assert.Contains("textTime \"Event time:2024-05-01 00:00:00~2030-12-31 23:59:59\"", run.DumpAfter("Global/CommonActivityUI/InfoPage"));
        // the info text drags the page's camera back by the length dragged: from where the text
        // shows to the yard button is (-471, 305.1) on the screen
        Assert.Contains("(471.0, -305.1, 0.0)", run.After("pos Global/CommonActivityUI/InfoPage/draggableCamera")[0]);
        // 600 bones recharged, the first step (101) already taken
        string rows = run.DumpAfter("Global/CommonActivityUI/RechargePage");
        Assert.Contains("textRechargedBone \"Bones recharged during the event: 600\"", rows);
        // In a dump each child is indented two spaces deeper than its parent, and "(off)" follows
        // a hidden object; the first step is claimed, so its button is hidden.
        Assert.Contains("rechargeitem1\n      textCondition \"Recharge 100 bones\"\n      textSpecialNum \"\"\n      textReceived \"Claimed\"\n      btnReceive (off)", rows);
        // 600 reaches the 500 step, so its claim button shows; the trailing newline makes sure no
        // "(off)" follows btnReceive.
        Assert.Contains("rechargeitem2\n      textCondition \"Recharge 500 bones\"\n      textSpecialNum \"\"\n      textReceived (off) \"Claimed\"\n      btnReceive\n", rows);
        // 102 is the second step's id, the one rechargeitem2 claims.
        Assert.Equal(102, (int)run.Sent("timelimit_activity/2").Single()["reward_id"]);
        string claimed = run.DumpAfter(Rows + "/rechargeitem2");
        // After the claim the row flips: the claimed mark shows and the button hides.
        Assert.Contains("textReceived \"Claimed\"", claimed);
        Assert.Contains("btnReceive (off)", claimed);
        // the reward's count is the bag's now: 2 honey bones become 3
        Assert.Contains("\"Honey bone x1\\n\"", run.DumpAfter("Global/TipDlg/Panel/Content"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ExchangeTakesItsFlowersAndIsRefusedWhenShort()
    {
        // 6 roses, 6 tulips, 2 sunflowers: exchange 601 takes 5 roses; 603 needs 5 sunflowers
        GameRun run = GameRun.Play(GameRun.Login + OpenWindow + "click Global/CommonActivityUI/tab3\nwait 2\n"
            + "dump " + Cards + "/exchange3/need2\n"
            + "click " + Cards + "/exchange3/btnExchange\nwait 2\n"
            + "click " + Cards + "/exchange1/btnExchange\nwait 2\ndump Global/TipDlg/Panel/Content\n"
            + "click Global/TipDlg/Panel/BtnOk\nwait 10\ndump " + Cards + "/exchange1/need0");
        // The counter reads held/needed, 2 sunflowers of 5, so the first click on exchange3 sends
        // nothing; the single request checked below shows it.
        Assert.Contains("short \"2/5\"", run.DumpAfter(Cards + "/exchange3/need2"));
        // An exchange the player can afford asks first, and only BtnOk sends it.
        Assert.Contains("\"Exchange 5Rose for 2Candy?\"", run.DumpAfter("Global/TipDlg/Panel/Content"));
        Assert.Equal(601, (int)run.Sent("timelimit_activity/15").Single()["id"]);
        // 6 roses less the 5 taken leave 1 of the 5 needed.
        Assert.Contains("short \"1/5\"", run.DumpAfter(Cards + "/exchange1/need0"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void BoatRaceBetsOnTheBoatClickedAndTheGiftPairShowsItsPrices()
    {
        GameRun run = GameRun.Play(GameRun.Login + OpenWindow + "click Global/CommonActivityUI/tab4\nwait 2\n"
            + "click Global/CommonActivityUI/BoatPage/boat2/objBoat\nwait 10\ndump Global/CommonActivityUI/BoatPage\n"
            + "click Global/CommonActivityUI/tab1\nwait 2\ndump Global/CommonActivityUI/GiftPage\n"
            + "click Global/CommonActivityUI/GiftPage/timeLimitBuyItem01\nwait 2\nclick Global/TipDlg/Panel/BtnOk\n"
            + "click Global/CommonActivityUI/GiftPage/btnTimeLimitBuy\nwait 2\ndump Global/TipDlg/Panel/Content");
        // The bet carries the number of the boat clicked, boat2.
        Assert.Equal(2, (int)run.Sent("timelimit_activity/16").Single()["lz_number"]);
        string boats = run.DumpAfter("Global/CommonActivityUI/BoatPage");
        // Only the clicked boat shows its selection mark; the trailing newline keeps "(off)" from
        // following objSelect.
        Assert.Contains("boat2\n    objBoat\n    objBtnAward (off)\n    sprPosition (off)\n    objSelect\n", boats);
        Assert.Contains("boat1\n    objBoat\n    objBtnAward (off)\n    sprPosition (off)\n    objSelect (off)", boats);
        string gifts = run.DumpAfter("Global/CommonActivityUI/GiftPage");
        Assert.Contains("textMoney1 \"0.99\"", gifts);
        Assert.Contains("textMoney2 \"1.99\"", gifts);
        // the left gift is bought in the phone's store, which answers unpaid
        Assert.Contains("[device] buy 6010a001", run.Output);
        // The store's unpaid answer ends in a tip and not in a purchase.
        Assert.Contains("\"" + LocalLang.BUY_NOT_PAID + "\"", run.DumpAfter("Global/TipDlg/Panel/Content"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void BeforeTheEventStartsTheButtonTellsTheDaysLeftAndOpensNothing()
    {
        // now 2024-05-02 09:30, the start 1 day 14.5 hours later: "2 days"
        GameRun run = GameRun.Play(GameRun.Login + OpenWindow + "dump Global/NoticeUi",
            GameRun.Ud(ud => ud["act_limit_start"] = "2024-05-04 00:00:00"));
        // The 1.6 days left show as 2.
        Assert.Contains(string.Format(LocalLang.SOME_DAYS_LATER_START, 2), run.DumpAfter("Global/NoticeUi"));
        // Before the start no request goes out under this route and the window's level is never
        // loaded.
        Assert.Empty(run.Sent("timelimit_activity"));
        Assert.DoesNotContain("load level CommonActivityUI", run.Output);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void PrizeWheelSpendsSixtyBonesAndTellsThePrizeWhereItStops()
    {
        GameRun run = GameRun.Play(GameRun.Login + OpenWheel + "dump Global/NActivity/boneNum\n"
            + Spin + "dump Global/NActivity\ndump Global/NoticeUi/Panel\nwait 300\ndump Global/NoticeUi");
        Assert.Single(run.Sent("loty/2"));
        // Only the 50 own bones are shown here; the 10 bound ones are counted apart.
        Assert.Contains("\"50\"", run.DumpAfter("Global/NActivity/boneNum"));
        Assert.Single(run.Sent("loty/3"));
        // 10 bound bones and 50 own ones are gone; the prize (slot 1 of the reply's list) is told
        // once the wheel stops
        string wheel = run.DumpAfter("Global/NActivity");
        // The spin costs 60, which takes the 10 bound bones and the 50 own ones, leaving 0 in
        // both.
        Assert.Contains("\n  boneNum \"0\"", wheel);
        Assert.Contains("\n  bindBoneNum \"0\"", wheel);
        string prize = string.Format(LocalLang.CHILDREN_ACTIVITY.CHILDREN_SUCC_GET, 1, "Lucky egg");
        // The notice is not up when the panel is dumped right after the spin; it shows only after
        // the wait of 300.
        Assert.DoesNotContain(prize, run.DumpAfter("Global/NoticeUi/Panel"));
        Assert.Contains(prize, run.DumpAfter("Global/NoticeUi"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void PrizeWheelRefusesWithTooFewBones()
    {
        // 40 own bones and 10 bound make 50, short of the 60 a spin costs.
        GameRun run = GameRun.Play(GameRun.Login + OpenWheel + Spin + "dump Global/TipDlg/Panel/Content",
            GameRun.Ud(ud => ud["md"] = JObject.Parse("{\"gm\": 1000, \"rmb\": 40, \"bind_rmb\": 10}")));
        Assert.Contains("\"" + LocalLang.TreeConst.BONE_NOT_ENOUGH + "\"", run.DumpAfter("Global/TipDlg/Panel/Content"));
        Assert.Empty(run.Sent("loty/3"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AnEggFromTheBagCracksOnTheThirtyFirstTap()
    {
        // Each of the 31 taps is followed by a wait of 1.
        string taps = string.Concat(Enumerable.Repeat("click " + Egg + "/tfEgg\nwait 1\n", 31));
        // The egg is opened from the shop list of the right menu box; the item's name is its id
        // and bag index joined by an underscore.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/RMenuUi/picBoxC\nwait 20\n"
            + "click Global/CatShopUI/t_goodsLVParent/20d10001_11\nwait 10\ndump " + Egg + "\n" + taps + "wait 5",
            GameRun.Bag("[{\"i\": \"20d10001\", \"idx\": \"11\", \"n\": 2}]"));
        string egg = run.DumpAfter(Egg);
        // The have-count is the bag's n of 2.
        Assert.Contains("txtEggHave \"" + string.Format(LocalLang.EGG_HAVE, 2) + "\"", egg);
        Assert.Contains("txtTitle \"" + LocalLang.EGG_TITLE + "\"", egg);
        // the egg is used (bag message 1) on the 31st tap, not before
        JObject use = run.Sent("b/1").Single();
        Assert.Equal("20d10001", (string)use["i"]);
        Assert.Equal("11", (string)use["idx"]);
        // The output echoes each command after "> ", so the last two echoes of the tap mark the
        // 30th and 31st taps.
        int lastTap = run.Output.LastIndexOf("> click " + Egg + "/tfEgg");
        int thirtieth = run.Output.LastIndexOf("> click " + Egg + "/tfEgg", lastTap - 1);
        // The first bag message after the 30th tap must come after the 31st; IndexOf gives -1 when
        // there is none, which also fails.
        Assert.True(run.Output.IndexOf("\"m\":\"b\"", thirtieth) > lastTap);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ASpinCountsForItsTaskWhichIsThenHandedIn()
    {
        // Task 20001 (type 6) stands at 2 of 10 and task 20039 (type 39) at 0 of 1; this JSON is
        // the reply to the task list request.
        string tasks = "{\"at/1\": {\"td\": [{\"i\": \"20001\", \"tt\": 6, \"t\": 10, \"v\": 2, \"c\": 0, \"r\": 0},"
            + " {\"i\": \"20039\", \"tt\": 39, \"t\": 1, \"v\": 0, \"c\": 0, \"r\": 0}]}}";
        const string List = "Global/TaskUI/m_listView/m_itemParent";
        GameRun run = GameRun.Play(GameRun.Login + OpenWheel + Spin + "wait 300\n"
            + "click Global/FixUi/parentTransform/m_taskSign\nwait 10\ndump " + List + "\n"
            + "click " + List + "/0\nwait 2\ndump Global/TaskUI/TaskInfo/panel/btn_commit\nclick Global/TaskUI/TaskInfo/panel/btn_back\nwait 2\n"
            + "click " + List + "/1\nwait 2\ndump Global/TaskUI/TaskInfo\n"
            + "click Global/TaskUI/TaskInfo/panel/btn_commit\nwait 10\ndump Global/TaskUI/m_listView\ndump Global/FixUi/txtTaskNum", tasks);
        // The one spin raises the spin task, and only that task, to 1.
        JObject count = run.Sent("at/2").Single();
        Assert.Equal("20039", (string)count["i"]);
        Assert.Equal(1, (int)count["v"]);
        string list = run.DumpAfter(List);
        Assert.Contains("0\n    lbl_name \"Ball games\"\n    lbl_progress \"2/10\"", list);
        Assert.Contains("1\n    lbl_name \"Lucky spin\"\n    lbl_progress \"1/1\"", list);
        // an unfinished task cannot be handed in
        Assert.Contains("btn_commit (off)", run.DumpAfter("Global/TaskUI/TaskInfo/panel/btn_commit"));
        string info = run.DumpAfter("Global/TaskUI/TaskInfo");
        Assert.Contains("lbl_award \"200Coins 30EXP\"", info);
        // The finished spin task shows its hand-in button: no "(off)" follows it.
        Assert.Contains("    btn_commit\n", info);
        Assert.Equal("20039", (string)run.Sent("at/3").Single()["i"]);
        string after = run.DumpAfter("Global/TaskUI/m_listView");
        Assert.StartsWith("m_listView\n", after);
        Assert.Contains("Ball games", after);
        // The handed-in task leaves the list while the unfinished one stays.
        Assert.DoesNotContain("Lucky spin", after);
        Assert.Contains("\"1\"", run.DumpAfter("Global/FixUi/txtTaskNum"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void VisitingANeighbourReachesAnAchievementWhoseNoticeShows()
    {
        // The reply to the achievement request reports a count of 10 for kind "1" and a level 1
        // reward item.
        string reached = "{\"a/2\": {\"ad\": [{\"t\": \"1\", \"val\": 10}], \"aad\": [{\"t\": \"1\", \"lvl\": 1, \"i\": \"20910003\", \"idx\": \"12\"}]}}";
        // the neighbour panel starts at the house nearest the pet: a press on house 12, then on 11,
        // leaves it at 11 from either start
        GameRun run = GameRun.Play(GameRun.Login + ToPark + "click Park/Park/Curr/12\nwait 5\nclick Park/Park/Curr/11\nwait 5\n"
            + "click Park/Park/Curr/11/NbInfo/visit\nwait 60\n"
            + "dump Ui/AwardTip\nclick Ui/AwardTip/btnMid\nwait 2\ndump Ui", reached);
        // the visits counted so far (3) and this one
        JObject add = run.Sent("a/2").Single();
        Assert.Equal("1", (string)add["t"]);
        Assert.Equal(4, (int)add["val"]);
        string tip = run.DumpAfter("Ui/AwardTip");
        Assert.StartsWith("AwardTip\n", tip);
        // message 10401 with the level's name, 24 letters a line
        Assert.Contains("txt_content \"Achievement reached: Goo\\nd neighbour! Your reward\\n is in the bag.\"", tip);
        Assert.Contains("txt_btnMid \"" + LocalLang.UITxtConst.BTNOK + "\"", tip);
        // The middle button hides the tip rather than removing it.
        Assert.Contains("AwardTip (off)", run.DumpAfter("Ui"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }
}
