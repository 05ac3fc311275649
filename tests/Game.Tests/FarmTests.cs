using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 6: the farm in the yard (planting, growth, care, harvest), the flower exchange, the trees.</summary>
public class FarmTests
{
    /// <summary>
    /// Ends in a slash so cell and child names append directly, as in Garden + "landCell1/flower".
    /// </summary>
    const string Garden = "Global/House/yard/Garden/";
    const string ToYard = "click Global/FixUi/yardTt\nwait 60\n";
    // a tap on the garden shows the way into planting, a tap on it enters plant mode
    const string PlantMode = "click " + Garden + "landCell1\nwait 2\nclick " + Garden + "enterFarm\nwait 2\n";
    // a cell takes a tool only four seconds (of the clock) after it was made
    const string Pause = "pause 4.5\n";
    /// <summary>
    /// Serves both as a key of the flower stock and as a cell's plant, and the cell dumps name its
    /// stages as this id plus "_3" or "_5".
    /// </summary>
    const string Rose = "4f00100b";

    /// <summary>
    /// Reads now_server_time from the default login reply on each call, so the opt_time written by
    /// Farm sits the given hours before the server's time.
    /// </summary>
    static DateTime ServerNow { get { return DateTime.Parse((string)GameRun.Replies()["ud"]["now_server_time"]); } }

    // The farm data reply: cells "n:plant:stage:hours since the last care" (plant empty for a bare cell).
    static JObject Farm(params string[] cells)
    {
        // Every farm reply carries this stock; the exchange's "6/5" for its first item is the 6
        // roses, which the visit test keeps when the friend's farm holds only one.
        JObject data = new JObject { ["flower"] = new JObject { [Rose] = 6, ["4f00100c"] = 6, ["4f00100d"] = 2 } };
        foreach (string c in cells)
        {
            // A spec "1::0:0" splits into an empty plant, so farit is "" and the cell is bare; the
            // hours in v[3] are parsed invariantly so "4.79" reads the same under any culture.
            string[] v = c.Split(':');
            // Keyed by the cell number, so a repeated number overwrites the earlier cell; for
            // "1:rose:4:4.79" the cell gets stage 4 and an opt_time 4.79 hours before ServerNow.
            data[v[0]] = new JObject
            {
                ["fari"] = int.Parse(v[0]), ["fars"] = 1, ["farit"] = v[1], ["farst"] = int.Parse(v[2]),
                ["opt_time"] = ServerNow.AddHours(-double.Parse(v[3], System.Globalization.CultureInfo.InvariantCulture)).ToString("yyyy-MM-dd HH:mm:ss"),
                ["fardeath"] = "2030-01-01 00:00:00"
            };
        }
        // Wrapped under the "farmmsg_new/1" reply key; where a test puts two of these in a JArray,
        // the player's farm comes first and the visited one second.
        return new JObject { ["farmmsg_new/1"] = new JObject { ["fard"] = new JObject { ["farm_data_json"] = data } } };
    }

    // the login data with the bag and the bones given (none of them bound)
    static string WithUser(JObject replies, string bagJson, int bones)
    {
        // Ud starts from the default "ud" and sets it over whatever "ud" the given replies carry;
        // the other replies pass through unchanged.
        return GameRun.Ud(ud =>
        {
            ud["bd"] = JArray.Parse(bagJson);
            // Worked numbers: 15 bones is one short of the 16 a quick harvest asks, and 5 falls
            // short for the tree shake, so those tests are refused.
            ud["md"]["rmb"] = bones;
            ud["md"]["bind_rmb"] = 0;
        }, replies.ToString());
    }

    [Fact]
    public void PlantingASeedFromTheBagSendsItAndTheCellShowsTheSeedlingThatWantsWater()
    {
        // The bag slot's path is the item id joined to its idx, so "_7" picks the entry with idx
        // 7; Pause runs before the earth tap, because a fresh cell takes no tool sooner.
        GameRun run = GameRun.Play(GameRun.Login + ToYard + PlantMode + "click Global/FixUi/picAct6\nwait 10\n"
            + "click Global/CatShopUI/t_goodsLVParent/" + Rose + "_7\nwait 2\n" + Pause
            + "click " + Garden + "landCell1/earth\nwait 10\ndump " + Garden + "landCell1\ndump Global/NoticeUi",
            WithUser(Farm("1::0:0"), "[{\"i\": \"" + Rose + "\", \"idx\": \"7\", \"n\": 2}]", 50));
        // Single fails if the plant went out twice or not at all.
        JObject plant = run.Sent("farmmsg_new/3").Single();
        Assert.Equal("1", (string)plant["fari"]);
        Assert.Equal(Rose, (string)plant["farit"]);
        Assert.Equal("7", (string)plant["idx"]);
        string cell = run.DumpAfter(Garden + "landCell1");
        // A fresh seedling shows the shared seedling image, not a rose stage.
        Assert.Contains("flower [4f000001]", cell);
        Assert.Contains("icon [needWater]", cell);
        Assert.Contains("\"Planted!\"", run.DumpAfter("Global/NoticeUi"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ThePlantGrowsByTheHoursItsSeedGives()
    {
        // A rose takes 48 hours, a fifth of them a stage: half grown 4.8 hours into its fourth
        // stage, ripe and ready 9.6 hours into its sixth. The garden counts on while the house shows.
        GameRun run = GameRun.Play(GameRun.Login + "dump " + Garden + "landCell1/flower\nwait 1500\n" + ToYard
            + "dump " + Garden + "landCell1\ndump " + Garden + "landCell2\ndump " + Garden + "landCell3",
            Farm("1:" + Rose + ":4:4.79", "2:" + Rose + ":6:10", "3:" + Rose + ":6:9").ToString());
        // Taken before the wait, at 4.79 hours, just under the 4.8 of the half-way point, so the
        // cell still shows the seedling.
        Assert.Contains("flower [4f000001]", run.DumpAfter(Garden + "landCell1/flower"));
        // After the wait the same cell has passed 4.8 hours and shows the rose's half-grown image.
        Assert.Contains("flower [" + Rose + "_3]", run.DumpAfter(Garden + "landCell1"));
        // Cell 2 at 10 hours into the sixth stage is past the 9.6 hours, so it is ripe.
        string ripe = run.DumpAfter(Garden + "landCell2");
        Assert.Contains("flower [" + Rose + "_5]", ripe);
        Assert.Contains("icon [canHarvest]", ripe);
        // Cell 3 at 9 hours is still under the 9.6 hours, so it shows no need.
        Assert.Contains("think (off)", run.DumpAfter(Garden + "landCell3"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void WateringAndCatchingBugsSendTheCareAndTheNeedGoes()
    {
        // Each cell's think is dumped before its tap to show the need (water on the fresh stage-1
        // cell, bugs on the stage-2 cell left 10 hours), and the cell is dumped again after the
        // tap to show it cleared.
        GameRun run = GameRun.Play(GameRun.Login + ToYard + PlantMode + Pause
            + "click Global/FixUi/picAct1\nwait 2\ndump " + Garden + "landCell1/think\nclick " + Garden + "landCell1/flower\nwait 10\ndump " + Garden + "landCell1\n"
            + "click Global/FixUi/picAct3\nwait 2\ndump " + Garden + "landCell2/think\nclick " + Garden + "landCell2/flower\nwait 10\ndump " + Garden + "landCell2\n"
            + "dump Global/NoticeUi",
            Farm("1:" + Rose + ":1:0", "2:" + Rose + ":2:10").ToString());
        JObject water = run.Sent("farmmsg_new/4").Single();
        Assert.Equal("1", (string)water["fari"]);
        Assert.Equal(Rose, (string)water["farit"]);
        Assert.Equal("3", (string)water["sjpower"]);
        // The bug catch is checked only for its cell.
        Assert.Equal("2", (string)run.Sent("farmmsg_new/6").Single()["fari"]);
        Assert.Contains("icon [needWater]", run.DumpAfter(Garden + "landCell1/think"));
        Assert.Contains("think (off)", run.DumpAfter(Garden + "landCell1"));
        Assert.Contains("icon [needInsects]", run.DumpAfter(Garden + "landCell2/think"));
        Assert.Contains("think (off)", run.DumpAfter(Garden + "landCell2"));
        Assert.Contains("\"Bugs caught!\"", run.DumpAfter("Global/NoticeUi"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void HarvestingARipeCellSendsItAndAnUnripeOneGetsTheMessage()
    {
        // Cell 2 is ripe and cell 1 is not; the harvest tool is tapped on the ripe one first.
        GameRun run = GameRun.Play(GameRun.Login + ToYard + PlantMode + Pause
            + "click Global/FixUi/picAct4\nwait 2\nclick " + Garden + "landCell2/flower\nwait 10\ndump " + Garden + "landCell2\ndump Global/TipDlg\n"
            + "click " + Garden + "landCell1/flower\nwait 2\ndump Global/NoticeUi",
            Farm("1:" + Rose + ":2:1", "2:" + Rose + ":6:10").ToString());
        // Single also proves that the tap on the unripe cell 1 sent nothing.
        JObject harvest = run.Sent("farmmsg_new/8").Single();
        Assert.Equal("2", (string)harvest["fari"]);
        Assert.Equal(Rose, (string)harvest["i"]);
        Assert.Contains("flower (off)", run.DumpAfter(Garden + "landCell2"));
        Assert.Contains("You harvested:\\nFlowers x3", run.DumpAfter("Global/TipDlg"));
        Assert.Contains("\"It isn't ready to harvest yet.\"", run.DumpAfter("Global/NoticeUi"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // the timer of cell 1 (a tap on its plant in plant mode), its quick-harvest button, the answer
    const string QuickHarvest = "click " + Garden + "landCell1/flower\nwait 2\nclick " + Garden + "landCell1/show/btnQuickHarvest\nwait 2\n";

    [Fact]
    public void QuickHarvestAsksForTheBonesItsGrowingHoursCostThenSends()
    {
        GameRun run = GameRun.Play(GameRun.Login + ToYard + PlantMode + QuickHarvest
            + "dump Global/MsgConfirmUI\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 10\ndump " + Garden + "landCell1",
            Farm("1:" + Rose + ":2:1").ToString());
        // The 16 asked here is what the 15 bones of the next test fall one short of.
        Assert.Contains("Harvest at once for 16", run.DumpAfter("Global/MsgConfirmUI"));
        JObject quick = run.Sent("farmmsg_new/12").Single();
        Assert.Equal("1", (string)quick["fari"]);
        Assert.Equal(Rose, (string)quick["i"]);
        Assert.Contains("flower (off)", run.DumpAfter(Garden + "landCell1"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void QuickHarvestWithTooFewBonesIsRefused()
    {
        GameRun run = GameRun.Play(GameRun.Login + ToYard + PlantMode + QuickHarvest + "dump Global/NoticeUi",
            WithUser(Farm("1:" + Rose + ":2:1"), "[]", 15));
        // Matched against the text table's constant, so the check follows any change of wording
        // there.
        Assert.Contains("\"" + LocalLang.LACK_OF_RMB + "\"", run.DumpAfter("Global/NoticeUi"));
        // The refusal happens in the game: no quick-harvest request goes out.
        Assert.Empty(run.Sent("farmmsg_new/12"));
    }

    const string Creation = "Global/FarmCreationUI";

    [Fact]
    public void TheFlowerExchangeMakesThePickForItsFlowersAndCoins()
    {
        // The exchange's first item is shown on opening; making it asks through TipDlg, and the OK
        // sends the request.
        GameRun run = GameRun.Play(GameRun.Login + ToYard + PlantMode + "click Global/FixUi/picFarmCreation\nwait 5\ndump " + Creation + "\n"
            + "click " + Creation + "/sprBtnCreat\nwait 2\ndump Global/TipDlg\nclick Global/TipDlg/Panel/BtnOk\nwait 5\ndump " + Creation + "/creatItem0\ndump Global/TipDlg/Panel",
            Farm().ToString());
        string ui = run.DumpAfter(Creation);
        Assert.Contains("itemName \"Lucky egg\"", ui);
        Assert.Contains("condition \"6/5\"", ui);
        Assert.Contains("Make Lucky egg for 1000", run.DumpAfter("Global/TipDlg"));
        JObject make = run.Sent("farmmsg_new/11").Single();
        Assert.Equal("1", (string)make["i"]);
        // The 6 roses less the 5 spent leave the "1/5" shown afterwards.
        Assert.Contains("condition \"1/5\"", run.DumpAfter(Creation + "/creatItem0"));
        Assert.Contains("You got Lucky egg x1", run.DumpAfter("Global/TipDlg/Panel"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheFlowerExchangeCannotMakeWhatItsFlowersDoNotCover()
    {
        GameRun run = GameRun.Play(GameRun.Login + ToYard + PlantMode + "click Global/FixUi/picFarmCreation\nwait 5\n"
            + "click " + Creation + "/grid/showItem1\nwait 2\ndump " + Creation + "\nclick " + Creation + "/sprBtnCreat\nwait 2",
            Farm().ToString());
        // The second item needs 10 and the stock holds 2, so the make button sends nothing.
        Assert.Contains("condition \"2/10\"", run.DumpAfter(Creation));
        Assert.Empty(run.Sent("farmmsg_new/11"));
    }

    [Fact]
    public void AVisitedFarmsFlowersLeaveThePlayersOwnForTheExchange()
    {
        // Jerry's farm, loaded on the visit, holds one rose; the player keeps six
        JObject replies = Farm();
        JObject jerry = Farm();
        // Only the visited farm's stock changes: one rose against the player's six.
        jerry["farmmsg_new/1"]["fard"]["farm_data_json"]["flower"] = new JObject { [Rose] = 1 };
        // The two replies answer the two farm requests in turn: the player's own at entry, then
        // the friend's on the visit.
        replies["farmmsg_new/1"] = new JArray(replies["farmmsg_new/1"], jerry["farmmsg_new/1"]);
        GameRun run = GameRun.Play(GameRun.Login + VisitJerry + "click Global/FixUi/parkTt\nwait 30\nclick Global/FixUi/yardTt\nwait 30\n"
            + ToYard + PlantMode + "click Global/FixUi/picFarmCreation\nwait 5\ndump " + Creation, replies.ToString());
        // The last farm request names the friend, which shows the friend's farm was loaded before
        // the check of the player's exchange.
        Assert.Equal("100002", (string)run.Sent("farmmsg_new/1").Last()["faru"]);
        // Still the player's 6, not the friend's 1, after coming home through the park.
        Assert.Contains("condition \"6/5\"", run.DumpAfter(Creation));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    const string Tree = "Global/House/yard/tree/TreeInfoUI";
    // the yard shows the whole tree panel; a tap on its title folds it, the next shows the tree's data
    const string TreeInfo = ToYard + "click " + Tree + "/title\nwait 2\nclick " + Tree + "/title\nwait 2\ndump " + Tree + "/m_panel\n";
    const string Shake = "click " + Tree + "/m_panel/m_btnLabel\nwait 5\n";
    /// <summary>
    /// Opens the park, selects the friend 100002 and visits, waiting for each screen to load.
    /// </summary>
    const string VisitJerry = "click Global/FixUi/parkTt\nwait 30\nclick Park/Park/cam/Friend/FriendCurr/100002/bg\nwait 2\nclick Park/Park/cam/Friend/visit\nwait 30\n";

    // a reply ("ud" or "u/1") whose user properties carry the tree fields given
    static JObject WithTree(JObject replies, string key, string treeJson)
    {
        // Takes the key's whole default reply and sets only the given fields into its "upda", so
        // the rest of the user data stays as in replies.json.
        JObject r = (JObject)GameRun.Replies()[key];
        foreach (JProperty p in JObject.Parse(treeJson).Properties()) r["upda"][p.Name] = p.Value;
        // Replaces any reply the caller already put under the key.
        replies[key] = r;
        return replies;
    }

    [Fact]
    public void TheTreePanelShowsTheTreesGrowthAndTheShakeWithBonesSendsForIt()
    {
        // 35 waterings: level 2 (10 and 20 before it), still a sapling; 7 today, so the shakes show
        GameRun run = GameRun.Play(GameRun.Login + TreeInfo + Shake + "dump Global/TipDlg",
            WithTree(new JObject(), "ud", "{\"tr_ttl_ts\": 35, \"tr_td_ts\": 7, \"tr_i_td_ts\": 4, \"s_tr_t\": 2, \"cl\": 9}").ToString());
        // TreeInfo's own dump is the first under this path and so what DumpAfter returns.
        string panel = run.DumpAfter(Tree + "/m_panel");
        Assert.Contains("m_treeStage \"Sapling\"", panel);
        Assert.Contains("m_treeLevel \"2\"", panel);
        // Worked: levels 1 and 2 take 10 + 20 = 30 waterings, and 35 - 30 = 5 toward the next
        // level's 30.
        Assert.Contains("label \"5/30\"", panel);
        Assert.Contains("m_shakeTreeTimes \"Shakes: 2/6\"", panel);
        Assert.Contains("m_myWaterTimes (off)", panel);
        // Shows the "cl" value of 9 given in the reply.
        Assert.Contains("m_leafLabel \"Color leaves: 9\"", panel);
        JObject shake = run.Sent("tree/2").Single();
        // The player's own tree is shaken as 100001; the friend test below expects 100002.
        Assert.Equal("100001", (string)shake["stoi"]);
        Assert.Equal("4", (string)shake["stt"]);
        Assert.Equal("8", (string)shake["s_c_b_t"]);
        Assert.Contains("Honey bone x1", run.DumpAfter("Global/TipDlg"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AFriendsTreeShowsTheFriendsGrowthAndIsShakenForTheFriend()
    {
        // 70 waterings: level 3, the second stage
        GameRun run = GameRun.Play(GameRun.Login + VisitJerry + TreeInfo + Shake,
            WithTree(new JObject(), "u/1", "{\"tr_ttl_ts\": 70, \"tr_td_ts\": 3, \"tr_i_td_ts\": 1}").ToString());
        string panel = run.DumpAfter(Tree + "/m_panel");
        Assert.Contains("m_treeStage \"Young Tree\"", panel);
        Assert.Contains("m_treeLevel \"3\"", panel);
        Assert.Contains("m_friendWaterTimes \"Friends' waterings: 2/2\"", panel);
        // The shake names the friend's id, not the player's.
        Assert.Equal("100002", (string)run.Sent("tree/2").Single()["stoi"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    const string Ctrl = "Global/House/yard/tree/TreeCtrlUI";

    [Fact]
    public void TheWaterButtonWatersTheVisitedPlayersTreeAndThePanelShowsTheNewCounts()
    {
        // Runs on the default replies; the panel is dumped once inside TreeInfo and again after
        // the watering.
        GameRun run = GameRun.Play(GameRun.Login + VisitJerry + TreeInfo + "click " + Ctrl + "/btnWater\nwait 5\ndump " + Tree + "/m_panel");
        Assert.Equal("100002", (string)run.Sent("tree/1").Single()["t_u"]);
        // LastDump takes the dump after the watering; DumpAfter would return TreeInfo's earlier
        // one.
        string panel = run.LastDump(Tree + "/m_panel");
        Assert.Contains("m_myWaterTimes \"My waterings: 1/4\"", panel);
        Assert.Contains("m_friendWaterTimes \"Friends' waterings: 1/2\"", panel);
        Assert.Contains("label \"5/10\"", panel);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ATreesRipeFruitIsOfferedAndThePickPutsItInTheBag()
    {
        // the fruit open to pick since 8:00; the bag's 2 honey bones are 3 by the pick's reply
        JObject replies = WithTree(JObject.Parse("{\"tree/3\": {\"bd\": {\"i\": \"20910003\", \"idx\": \"2\", \"n\": 3}}}"),
            "ud", "{\"FHC\": 1, \"fpst\": \"2024-05-02 08:00:00\"}");
        replies["ud"]["bd"] = JArray.Parse("[{\"i\": \"20910003\", \"idx\": \"2\", \"n\": 2}]");
        // The control is dumped before the OK tap to show the offer; picBoxC then opens the bag to
        // find the slot id plus idx "2".
        GameRun run = GameRun.Play(GameRun.Login + ToYard + "dump " + Ctrl + "\nclick " + Ctrl + "/DlgUI/m_OKLabel\nwait 5\n"
            + "dump Global/TipDlg/Panel/Content\nclick Global/RMenuUi/picBoxC\nwait 20\ndump Global/CatShopUI/t_goodsLVParent/20910003_2",
            replies.ToString());
        Assert.Contains("DlgUI\n    m_label \"" + LocalLang.TreeConst.FRUIT_TEXT + "\"", run.DumpAfter(Ctrl));
        JObject pick = run.Sent("tree/3").Single();
        Assert.Equal("100001", (string)pick["foid"]);
        Assert.Equal("1", (string)pick["ft"]);
        Assert.Contains("\"Honey bone x1\\n\"", run.DumpAfter("Global/TipDlg/Panel/Content"));
        // The bag count is the 3 of the pick's reply, up from the 2 set in the login bag.
        Assert.Contains("itemNum \"3\"", run.DumpAfter("Global/CatShopUI/t_goodsLVParent/20910003_2"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheShakeIsRefusedWithoutTheBonesAndWhenTheServerSaysTheTreeIsShaken()
    {
        // With 5 bones the game refuses the shake by itself.
        GameRun poor = GameRun.Play(GameRun.Login + TreeInfo + Shake + "dump Global/TipDlg",
            WithUser(new JObject(), "[]", 5));
        Assert.Contains("\"" + LocalLang.TreeConst.BONE_NOT_ENOUGH + "\"", poor.DumpAfter("Global/TipDlg"));
        Assert.Empty(poor.Sent("tree/2"));
        // Default bones this time, so the shake goes out once, and the server's reply brings the
        // message.
        GameRun shaken = GameRun.Play(GameRun.Login + TreeInfo + Shake + "dump Global/MsgConfirmUI", "{\"tree/2\": {\"rm\": \"1\", \"srt\": \"10\"}}");
        Assert.Single(shaken.Sent("tree/2"));
        Assert.Contains("\"The fruit has been shaken off already.\"", shaken.DumpAfter("Global/MsgConfirmUI"));
    }

    [Fact]
    public void WateringAFriendsSeedlingSendsItForTheFriendsGarden()
    {
        JObject replies = Farm("1::0:0");
        // The player's own cell 1 is bare, and the friend's cell 1 holds a fresh rose, which wants
        // water.
        replies["farmmsg_new/1"] = new JArray(replies["farmmsg_new/1"], Farm("1:" + Rose + ":1:0")["farmmsg_new/1"]);
        GameRun run = GameRun.Play(GameRun.Login + VisitJerry + ToYard + PlantMode + Pause
            + "click Global/FixUi/picAct1\nwait 2\nclick " + Garden + "landCell1/flower\nwait 10\ndump " + Garden + "landCell1",
            replies.ToString());
        Assert.Equal("100002", (string)run.Sent("farmmsg_new/1").Last()["faru"]);
        JObject water = run.Sent("farmmsg_new/4").Single();
        // The watering names the friend's garden, so it goes to that farm and not to the player's.
        Assert.Equal("100002", (string)water["faru"]);
        Assert.Equal("1", (string)water["fari"]);
        string cell = run.DumpAfter(Garden + "landCell1");
        Assert.Contains("think (off)", cell);
        // A friend's cell offers no quick harvest.
        Assert.Contains("btnQuickHarvest (off)", cell);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    const string Xmas = "Global/paintTier/40430003_6";

    [Fact]
    public void TheChristmasTreeShowsItsButtonsShakesDownTheCandySpentAndSendsTheGain()
    {
        // the holiday event's data, asked on entering the room, gives 3 candy; the shake leaves 1
        GameRun run = GameRun.Play(GameRun.Login + "wait 200\nclick " + Xmas + "\nwait 2\ndump " + Xmas + "/ChristmasUI\n"
            + "click " + Xmas + "/ChristmasUI/btnShake\nwait 60\ndump Global/itemTier\n"
            + "click " + Xmas + "\nwait 2\nclick " + Xmas + "/ChristmasUI/btnGain\nwait 5",
            WithUser(JObject.Parse("{\"b/9\": {\"candy_num\": 1}}"), "[{\"i\": \"40430003\", \"idx\": \"6\", \"n\": 1, \"p\": \"9_0_1\", \"fi\": 1}]", 50));
        string shown = run.DumpAfter(Xmas + "/ChristmasUI");
        Assert.Contains("btnShake", shown);
        Assert.Contains("btnGain", shown);
        Assert.DoesNotContain("(off)", shown);
        Assert.NotEmpty(run.Sent("childrenregister/1"));
        Assert.Equal("6", (string)run.Sent("b/9").Single()["idx"]);
        // Worked: 3 candy less the 1 left is 2, so two candy items appear in the item tier.
        Assert.Equal(2, run.DumpAfter("Global/itemTier").Split('\n').Count(l => l.Trim() == "20910002"));
        // The gain names the same item id and idx as the tree.
        JObject gain = run.Sent("b/10").Single();
        Assert.Equal("40430003", (string)gain["i"]);
        Assert.Equal("6", (string)gain["idx"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }
}
