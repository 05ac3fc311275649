/*
 * Runs the home area's scenarios end to end: each test builds a command script of clicks, drags,
 * waits, pauses, dumps and position reads on top of GameRun.Login, then hands it to GameRun.Play
 * with canned server replies made by GameRun.Bag, GameRun.Ud or a hand-built JObject. The checks
 * then read the printed output and the requests the client sent. DumpAfter, LastDump, Dumps and
 * After pick out what a given command printed, and Sent gives what went out on a route. Shared
 * constants hold bag rows, object paths and script pieces. The tests that serve files each make
 * their own fresh temporary folder, passed to Play as its third argument.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Area 2 (home): the yard's pick-ups, the toys that fly, the coin furniture and its hourglass,
/// poop, the breeding icon and the home's screens, each run from the start.
/// </summary>
public class HomeTests
{
    /// <summary>
    /// Tree is an unclosed JSON object, so every use must finish it: either with a bare "}" for an
    /// idle furniture, or with extra fields such as ",\"st\":1,\"sl\":0}". Its type and index give
    /// the object name that TreePath points at.
    /// </summary>
    private const string Tree = "{\"i\":\"40800001\",\"idx\":\"1\",\"n\":1,\"p\":\"4_2_1\",\"fi\":1";
    /// <summary>
    /// The object is named type, underscore, bag index ("40800001" and "1"). Children such as
    /// /money and /find_coin2/shalou are reached by appending to this path.
    /// </summary>
    private const string TreePath = "Global/paintTier/40800001_1";

    // ---- job 1: pick-ups ----

    [Fact]
    public void CoinsOfAReadyFurnitureArePickedAndToldWhenLeavingTheRoom()
    {
        // The added "st":1 and "sl":0 put the furniture in the state the test name calls ready,
        // while "sl":600 elsewhere is a running one. A click on its money child collects the
        // coins, one dropped coin is picked, and the yard button then leaves the room so the pick
        // is reported.
        GameRun run = GameRun.Play(GameRun.Login + "click " + TreePath + "/money\nwait 5\ndump Global/itemTier\n" +
            "click Global/itemTier/50110003\nwait 30\ndump Global/UserUi\nclick Global/FixUi/yardTt\nwait 60",
            GameRun.Bag("[" + Tree + ",\"st\":1,\"sl\":0}]"));
        // The collect request names the furniture by the same type and bag index, as strings, that
        // the bag row gave it.
        JObject collect = run.Sent("st/3").Single();
        Assert.Equal("40800001", (string)collect["i"]);
        Assert.Equal("1", (string)collect["idx"]);
        // the run of settle type 1 gives 20 coins: two gold coins of 10
        Assert.Equal(2, run.DumpAfter("Global/itemTier").Split('\n').Count(l => l.Trim().StartsWith("50110003")));
        // Only one of the two dropped coins is clicked, so the toolbar goes from 1000, the
        // starting money other tests show, to 1010.
        Assert.Contains("\"1010\"", run.DumpAfter("Global/UserUi"));
        // The report carries the 10 actually picked, not the 20 that were dropped, and is sent
        // only once, on leaving.
        JObject told = run.Sent("c/2").Single();
        Assert.Equal(10, (int)told["v"]);
        Assert.Equal(0, (int)told["item_name_dog"]);
        Assert.Equal("100001", (string)told["u"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AChestInTheBagIsPutInTheRoomAndATouchOpensIt()
    {
        // The row has no "p" position, yet the chest still shows under itemTier as type_index, and
        // touching it sends b/1.
        GameRun run = GameRun.Play(GameRun.Login + "dump Global/itemTier\nclick Global/itemTier/50300001_4\nwait 10",
            GameRun.Bag("[{\"i\":\"50300001\",\"idx\":\"4\",\"n\":1}]"));
        Assert.Contains("50300001_4", run.DumpAfter("Global/itemTier"));
        // b/1 names the owner as "ut" along with the chest's type and index.
        JObject open = run.Sent("b/1").Single();
        Assert.Equal("100001", (string)open["ut"]);
        Assert.Equal("50300001", (string)open["i"]);
        Assert.Equal("4", (string)open["idx"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ExperienceOrbsOfABallRoundLandAndAreCountedForThePet()
    {
        const string ball = "Global/itemTier/20100001_1";
        // The script is a throw, a double tap that starts a round, then two hits. The 360 wait
        // lets the ball and the orbs land before the dump, and the 90 wait lets the orbs collect
        // before the room is left.
        GameRun run = GameRun.Play(GameRun.Login + "wait 30\nclick " + ball + "\nwait 15\nclick " + ball + "\nclick " + ball + "\nwait 15\n" +
            "click " + ball + "\nwait 30\nclick " + ball + "\nwait 360\ndump Global/itemTier\nwait 90\n" +
            "click Global/FixUi/yardTt\nwait 30",
            GameRun.Bag("[{\"i\":\"20100001\",\"idx\":\"1\",\"n\":5,\"p\":\"0_0_1\"}]"));
        // two hits at 2 joy each give the pet 8 experience: orbs of 5, 2 and 1, which collect
        // themselves where they land and are told when the player leaves the room
        string orbs = run.DumpAfter("Global/itemTier");
        Assert.Contains("50200003", orbs);
        Assert.Contains("50200002", orbs);
        Assert.Contains("50200001", orbs);
        // e/2 goes out once, on leaving: v is the whole 8 (5+2+1) and di is the pet's id.
        JObject told = run.Sent("e/2").Single();
        Assert.Equal(8, (int)told["v"]);
        Assert.Equal(1, (int)told["di"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // ---- job 2: toys ----

    [Fact]
    public void ABalloonTakenFromTheBagFloatsInTheRoomAndItsPlaceIsKept()
    {
        // picBoxC unfolds the menu and opens the bag, and clicking the balloon's row takes it out.
        // picBoxOB folds the menu again, and the placement request is checked only after that
        // step.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/RMenuUi/picBoxC\nwait 30\n" +
            "click Global/CatShopUI/t_goodsLVParent/20400001_1\nwait 10\ndump Global/itemTier\nclick Global/RMenuUi/picBoxOB\nwait 10",
            GameRun.Bag("[{\"i\":\"20400001\",\"idx\":\"1\",\"n\":1}]"));
        // A dump line shows the object's name followed by its item type in brackets.
        Assert.Contains("20400001_1 [20400001]", run.DumpAfter("Global/itemTier"));
        Assert.Contains("Balloon.cs PlaceItem end!", run.Output);
        // b/3 holds the arrays ii, ip and kf. Each check reads element zero, the only placed item
        // here.
        JObject place = run.Sent("b/3").Single();
        Assert.Equal("20400001_1", (string)place["ii"][0]);
        Assert.EndsWith("_1", (string)place["ip"][0]);
        Assert.Equal(1, (int)place["kf"][0]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ABallDraggedUpOutOfTheBagFallsAndAPetWalksToIt()
    {
        // the ball's row dragged up (to the portrait) takes the ball out; let go, it falls to the
        // floor (its radius, 8, above it) and the pet, wherever chance put it, walks under it (it
        // stops within 1 of its goal)
        GameRun run = GameRun.Play(GameRun.Login + "click Global/RMenuUi/picBoxC\nwait 30\n" +
            "drag Global/CatShopUI/t_goodsLVParent/20100001_1 Global/UserUi/picUser\nwait 120\npos Global/itemTier/20100001_1\npos Global/100001_1",
            GameRun.Bag("[{\"i\":\"20100001\",\"idx\":\"1\",\"n\":5}]"));
        // The first line printed after the ball's position read is the ball's vector.
        string ball = run.After("pos Global/itemTier/20100001_1")[0];
        // Position(...)[1] is the height: the ball's radius, 8, above the floor.
        Assert.Equal(8f, GameRun.Position(ball)[1]);
        // FloorDistance compares the ball and the pet over the floor only. The bound of 1 matches
        // how close the pet stops to its goal.
        Assert.InRange(GameRun.FloorDistance(ball, run.After("pos Global/100001_1")[0]), 0f, 1f);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheToyRocketFliesItsRoundWhenTouchedAndTheProjectorFliesOverTheYard()
    {
        // The opening 300 wait lets the rocket settle before its first read. After the touch it is
        // read twice, 150 apart, and only then does the script move to the yard to read the
        // projector.
        GameRun run = GameRun.Play(GameRun.Login + "wait 300\npos Global/itemTier/20600001_1\nclick Global/itemTier/20600001_1\nwait 150\n" +
            "pos Global/itemTier/20600001_1\nwait 150\npos Global/itemTier/20600001_1\nclick Global/FixUi/yardTt\nwait 90\npos Global/paintTier/41600001_1",
            GameRun.Bag("[{\"i\":\"20600001\",\"idx\":\"1\",\"n\":1,\"p\":\"0_0_1\"},{\"i\":\"41600001\",\"idx\":\"1\",\"n\":1,\"p\":\"1_1_2\"}]"));
        // Every printed line for the rocket's position is gathered in order, so the three reads
        // can be compared with each other.
        string[] rocket = run.Output.Split('\n').Where(l => l.StartsWith("pos Global/itemTier/20600001_1")).ToArray();
        // it stands on the floor, flies when touched and comes back to its place
        Assert.Equal(3, rocket.Length);
        // The middle component of the printed vector is the height, so ", 0.0, " means it stands
        // on the floor.
        Assert.Contains(", 0.0, ", rocket[0]);
        Assert.NotEqual(rocket[0], rocket[1]);
        Assert.Equal(rocket[0], rocket[2]);
        // the projector drifts at the height of 40
        Assert.Contains(", 40.0, ", run.Output.Split('\n').Single(l => l.StartsWith("pos Global/paintTier/41600001_1")));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    /// <summary>
    /// Shared by both firework tests; its "p" field places the firework in the room under itemTier.
    /// </summary>
    private const string Firework = "{\"i\":\"20500001\",\"idx\":\"1\",\"n\":1,\"p\":\"0_0_1\"}";

    [Fact]
    public void AFireworkLitWithALighterPlaysItsEffectAndIsThenUsedUp()
    {
        // The second bag row is the lighter, type 20810004 at index 2. Two clicks on the firework
        // light it, and the 450 wait lets its effect finish.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/itemTier/20500001_1\nclick Global/itemTier/20500001_1\nwait 5\n" +
            "dump Global/itemTier\nwait 450\ndump Global/itemTier",
            GameRun.Bag("[" + Firework + ",{\"i\":\"20810004\",\"idx\":\"2\",\"n\":2}]"));
        string playing = run.DumpAfter("Global/itemTier");
        // Either effect clone is accepted, and the dump is passed as the failure message.
        Assert.True(playing.Contains("simple1(Clone)") || playing.Contains("normal1(Clone)"), playing);
        JObject use = run.Sent("b/1").Single();
        // The use request joins firework and lighter with an underscore, both for the types and
        // for the indexes ("1_2").
        Assert.Equal("20500001_20810004", (string)use["i"]);
        Assert.Equal("1_2", (string)use["idx"]);
        Assert.Equal("100001", (string)use["ut"]);
        // Only the output after the last itemTier dump is searched, so the earlier dump that still
        // lists the firework does not count.
        Assert.DoesNotContain("20500001_1", run.Output.Substring(run.Output.LastIndexOf("> dump Global/itemTier")));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AFireworkWithoutALighterOffersToBuyOneAndIsNotLit()
    {
        GameRun run = GameRun.Play(GameRun.Login + "click Global/itemTier/20500001_1\nclick Global/itemTier/20500001_1\nwait 5\n" +
            "dump Global/MsgConfirmUI/Panel/Content\ndump Global/itemTier", GameRun.Bag("[" + Firework + "]"));
        // Both the expected text and the dialog's text come from MsgManager message 10332, with
        // the firework's type as its argument.
        Assert.Contains(MsgManager.GetMsgContent("10332", new[] { "20500001" }), run.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
        // No effect clone appears and no use request is sent, so the firework stays unlit.
        Assert.DoesNotContain("(Clone)", run.DumpAfter("Global/itemTier"));
        Assert.Empty(run.Sent("b/1"));
    }

    // ---- job 3: the coin furniture and the hourglass ----

    [Fact]
    public void AFurnitureRunIsStartedFromTheSettleScreenAndShowsItsCountdown()
    {
        // The row is closed with a bare "}", with no st field. A money click then opens SettleUi,
        // and btnSettle0 starts a run.
        GameRun run = GameRun.Play(GameRun.Login + "click " + TreePath + "/money\nwait 5\ndump Global/SettleUi\n" +
            "click Global/SettleUi/btnSettle0\nwait 10\ndump " + TreePath, GameRun.Bag("[" + Tree + "}]"));
        Assert.Contains("txtSettle0 \"Small", run.DumpAfter("Global/SettleUi"));
        // The first settle button sends run type 1 for this furniture.
        JObject start = run.Sent("st/1").Single();
        Assert.Equal(1, (int)start["st"]);
        Assert.Equal("40800001", (string)start["i"]);
        string tree = run.DumpAfter(TreePath);
        // Once a run starts, the money child is off and find_coin2 plays time_going with a
        // countdown that shows a colon.
        Assert.Contains("money (off)", tree);
        Assert.Contains("find_coin2 [time_going]", tree);
        Assert.Contains("colon", tree);
    }

    [Fact]
    public void TheHourglassCollectsARunningFurnitureAtOnceAfterConfirming()
    {
        // With "sl":600 the furniture is running. Touching it, then the hourglass (shalou) under
        // find_coin2, asks for confirmation with message 10255, and BtnOk sends st/6.
        GameRun run = GameRun.Play(GameRun.Login + "click " + TreePath + "\nwait 2\nclick " + TreePath + "/find_coin2/shalou\nwait 3\n" +
            "dump Global/MsgConfirmUI/Panel/Content\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 10\ndump " + TreePath,
            GameRun.Bag("[" + Tree + ",\"st\":1,\"sl\":600}]"));
        Assert.Contains(MsgManager.GetMsgContent("10255", new[] { "2" }), run.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
        JObject now = run.Sent("st/6").Single();
        Assert.Equal("40800001", (string)now["i"]);
        Assert.Equal("1", (string)now["idx"]);
        // After st/6 the money child is shown in coin_ready.
        Assert.Contains("money [coin_ready]", run.DumpAfter(TreePath));
    }

    [Fact]
    public void AFurnitureTheServerCallsTimedOutIsResetAndToldWhenTouched()
    {
        // The first money click sends st/3. The canned reply, with rm "1" and rt "5", is what the
        // test name calls timed out: money turns to no_coin, and a second click shows message
        // 10075 and sends st/5.
        GameRun run = GameRun.Play(GameRun.Login + "click " + TreePath + "/money\nwait 10\ndump " + TreePath + "/money\n" +
            "click " + TreePath + "/money\nwait 5\ndump Global/MsgConfirmUI/Panel/Content\ndump " + TreePath + "/money",
            GameRun.Bag("[" + Tree + ",\"st\":1,\"sl\":0}]", "{\"st/3\": {\"rm\": \"1\", \"rt\": \"5\"}}"));
        Assert.Contains("[no_coin]", run.DumpAfter(TreePath + "/money"));
        Assert.Contains(MsgManager.GetMsgContent("10075"), run.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
        JObject told = run.Sent("st/5").Single();
        Assert.Equal("40800001", (string)told["i"]);
        // Takes the first line after the last money dump header, which is the money object itself;
        // it must end in find_coin.
        Assert.EndsWith("[find_coin]", run.Output.Substring(run.Output.LastIndexOf("> dump " + TreePath + "/money")).Split('\n')[1].Trim());
        // No coin was ever picked, so no coin report is sent.
        Assert.Empty(run.Sent("c/2"));
    }

    // ---- job 4: poop ----

    [Fact]
    public void PoopFromTheServersDataLiesInTheYard()
    {
        // Entering the yard sends sh/2 with the user id. The default replies then show two poop
        // objects named "shit_" plus their uuid.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/FixUi/yardTt\nwait 60\ndump Global/itemTier");
        Assert.Equal("100001", (string)run.Sent("sh/2").Single()["u"]);
        string yard = run.DumpAfter("Global/itemTier");
        Assert.Contains("shit_shit1", yard);
        Assert.Contains("shit_shit2", yard);
    }

    [Fact]
    public void PoopDraggedIntoTheDustbinIsThrownAwayAndItsAchievementShown()
    {
        // Dragging a poop onto picDustCCC sends sh/5. The canned sh/5 reply carries the ad and aad
        // lists that make the award tip appear.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/FixUi/yardTt\nwait 60\n" +
            "drag Global/itemTier/shit_shit1 Global/RMenuUi/picDustCCC\nwait 5\ndump Global/itemTier\ndump Ui/AwardTip/txt_content",
            "{\"sh/5\": {\"ad\": [{\"t\": \"2\", \"val\": 10}], \"aad\": [{\"t\": \"2\", \"lvl\": 1, \"i\": \"20910003\", \"idx\": \"9\"}]}}");
        // The request carries the bare uuid, "shit1", without the "shit_" prefix of the object's
        // name.
        JObject thrown = run.Sent("sh/5").Single();
        Assert.Equal("shit1", (string)thrown["uuid"]);
        Assert.Equal("100001", (string)thrown["u"]);
        Assert.DoesNotContain("shit_shit1", run.DumpAfter("Global/itemTier"));
        // the achievement of type 2 reached its first level: the award tip names it
        Assert.Contains("Tidy yard", run.DumpAfter("Ui/AwardTip/txt_content").Replace("\\n", ""));
    }

    // ---- job 5: the breeding icon ----

    // the login reply with the pet's baby time ("bt", minutes left) set
    private static string BabyTime(int minutes)
    {
        // Ud edits the default login data through the delegate given; here it sets "bt" on the
        // first pet of the "dd" list.
        return GameRun.Ud(ud => ud["dd"][0]["bt"] = minutes);
    }

    /// <summary>
    /// Shared by both breeding tests. When no dialog opens, the OK click finds nothing, and the
    /// dumps print their "?" line.
    /// </summary>
    private const string AskBaby = "click Global/100001_1/babyIcon\nwait 3\ndump Global/MsgConfirmUI/Panel/Content\n" +
        "click Global/MsgConfirmUI/Panel/BtnOk\nwait 10\ndump Global/BabyUI";

    [Fact]
    public void ThePetsBreedingIconOpensTheBreedingScreenOnceItsBabyTimeIsOver()
    {
        // With bt 0 the icon asks with message 10128, and confirming sends i/104 for pet 1.
        GameRun run = GameRun.Play(GameRun.Login + AskBaby, BabyTime(0));
        Assert.Contains(MsgManager.GetMsgContent("10128"), run.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
        Assert.Equal(1, (int)run.Sent("i/104").Single()["di"]);
        // the partner's pet is not among the data the replies gave: its id
        Assert.Contains("txtTitle \"Kitty & 3\"", run.DumpAfter("Global/BabyUI"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void WhileTheBabyTimeRunsTheIconAsksNothing()
    {
        // With bt 100 the icon shows in its baby state, but touching it opens no dialog and sends
        // no request.
        GameRun run = GameRun.Play(GameRun.Login + "dump Global/100001_1\n" + AskBaby, BabyTime(100));
        Assert.Contains("babyIcon [baby]", run.DumpAfter("Global/100001_1"));
        // A dump of a missing object starts with "?", as in "? no object at".
        Assert.StartsWith("?", run.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
        Assert.Empty(run.Sent("i/104"));
        // a pet that expects no baby carries no icon
        Assert.DoesNotContain("babyIcon", GameRun.Play(GameRun.Login + "dump Global/100001_1").DumpAfter("Global/100001_1"));
    }

    // ---- job 6: the home's screens ----

    [Fact]
    public void ThePortraitOnTheToolbarOpensThePlayersCard()
    {
        // The portrait opens SelfInfo, and the card's name, level label and money are each
        // checked.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/UserUi/picUser\nwait 5\ndump Global/SelfInfo");
        string card = run.DumpAfter("Global/SelfInfo");
        Assert.Contains("txtName \"Tom\"", card);
        Assert.Contains("txtLvl \"" + LocalLang.PhbConst.PHB_LEVEL, card);
        // Only the end of the money text is matched, the 1000 of the default data.
        Assert.Contains("1000\"", card);
    }

    [Fact]
    public void APictureFrameShowsItsPhotoInTheViewerWhenTouched()
    {
        // the server keeps the first frame's photo (down/photos/frame1.png), not the second's; the
        // downloads (three tries for the missing one) take real time
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        // The server folder is dir/server. Only frame1.png is put there, copied from a png shipped
        // with the tests, so frame2's download finds nothing.
        Directory.CreateDirectory(Path.Combine(dir, "server/photos"));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources/Lang/sound1.png"), Path.Combine(dir, "server/photos/frame1.png"));
        // Six pairs of a half-second pause and a 30 wait give three seconds of real time for the
        // downloads and their retries before the frames are touched.
        GameRun run = GameRun.Play(GameRun.Login + string.Concat(Enumerable.Repeat("pause 0.5\nwait 30\n", 6)) +
            "click Global/paintTier/40d00001_1\nwait 5\ndump Global/PicViewUi\nclick Global/PicViewUi/closeTt\nwait 5\nclick Global/paintTier/40d00001_2\nwait 5\ndump Global/PicViewUi",
            GameRun.Bag("[{\"i\":\"40d00001\",\"idx\":\"1\",\"n\":1,\"p\":\"4_2_1\",\"fi\":1,\"item_p\":\"photos/frame1.png\"}," +
                "{\"i\":\"40d00001\",\"idx\":\"2\",\"n\":1,\"p\":\"4_5_1\",\"fi\":1,\"item_p\":\"photos/frame2.png\"}]"), dir);
        // each frame shows its own picture: the photo (a downloaded picture has no name), then the blank
        Assert.Contains("  GuiTt []", run.DumpAfter("Global/PicViewUi"));
        // The blank shown for the missing photo is the picture named px_0_0_0_0.
        Assert.Contains("  GuiTt [px_0_0_0_0]", run.LastDump("Global/PicViewUi"));
    }

    [Fact]
    public void TheLoginsAdShowsItsPictureOnEnteringAndNotAgainOnceAskedNotTo()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        // The same folder layout as the frame test, with the ad picture under server/ads.
        Directory.CreateDirectory(Path.Combine(dir, "server/ads"));
        File.Copy(Path.Combine(AppContext.BaseDirectory, "Resources/Lang/sound1.png"), Path.Combine(dir, "server/ads/ad1.png"));
        // Copies the default login reply and changes only the ad fields: isalert, the image path
        // under the server folder, and ad_plat.
        JObject login = (JObject)GameRun.Replies()["l/1"];
        login["isalert"] = "0";
        login["img_url"] = "ads/ad1.png";
        login["ad_plat"] = 1;
        string replies = new JObject { ["l/1"] = login }.ToString();
        // pause 1 gives the download real time. box is clicked before btnClose, which, going by
        // the test name, asks for the ad not to show again.
        GameRun run = GameRun.Play(GameRun.Login + "pause 1\nwait 10\ndump Global/AdUi\nclick Global/AdUi/box\nclick Global/AdUi/btnClose\nwait 2\ndump Global/AdUi", replies, dir);
        // The open ad's dump starts with AdUi, and its ad child shows the downloaded picture,
        // which has no name.
        Assert.StartsWith("AdUi\n", run.DumpAfter("Global/AdUi").Trim());
        Assert.Contains("  ad []", run.DumpAfter("Global/AdUi"));
        // After closing, AdUi no longer exists.
        Assert.StartsWith("?", run.LastDump("Global/AdUi").Trim());
        // the saved account logs in at once, and the ad stays away
        Assert.StartsWith("?", GameRun.Play("wait 30\ndump Global/AdUi", replies, dir).DumpAfter("Global/AdUi").Trim());
    }

    [Fact]
    public void TheRightMenuUnfoldsItsButtonsWithTheBagAndFoldsAgain()
    {
        // picBoxC unfolds the menu along with the bag; picBoxOB folds it again.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/RMenuUi/picBoxC\nwait 30\ndump Global/RMenuUi\n" +
            "click Global/RMenuUi/picBoxOB\nwait 30\ndump Global/RMenuUi");
        string open = run.DumpAfter("Global/RMenuUi");
        // While open, the dump lists picBoxOB and the menu's button 0 with its image.
        Assert.Contains("picBoxOB [", open);
        Assert.Contains("  0 [picMenu0]", open);
        // Unfolding loads the bag's level, CatShopUI, by name.
        Assert.Contains("[engine] load level CatShopUI", run.Output);
        // Only the output after the last menu dump is checked, so the open dump cannot satisfy the
        // folded checks.
        string folded = run.Output.Substring(run.Output.LastIndexOf("> dump Global/RMenuUi"));
        Assert.Contains("picBoxC [", folded);
        Assert.Contains("0 (off)", folded);
    }

    [Fact]
    public void TheRightMenuOpenWhenPlantingStartsFoldsAndItsButtonStaysHidden()
    {
        // The menu is unfolded in the yard. Then landCell1 and enterFarm start planting, and
        // picBoxC must be off afterwards.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/FixUi/yardTt\nwait 60\nclick Global/RMenuUi/picBoxC\nwait 30\n" +
            "click Global/House/yard/Garden/landCell1\nwait 2\nclick Global/House/yard/Garden/enterFarm\nwait 30\ndump Global/RMenuUi/picBoxC");
        Assert.StartsWith("picBoxC (off)", run.DumpAfter("Global/RMenuUi/picBoxC").Trim());
    }

    [Fact]
    public void TheOptionsScreenSwitchesTheMusicOffAndClosesFromTheToolbar()
    {
        // The music button switches its picture, the about button asks the device to show AboutUs,
        // and picClose turns the whole background off.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/FixUi/optTt\nwait 5\nclick Global/OptUI/m_btnMusucText\nwait 2\n" +
            "dump Global/OptUI\nclick Global/OptUI/m_btnAboutText\nwait 2\nclick Global/OptUI/picClose\nwait 2\ndump Global/OptUI/picBgWhole");
        // picMusicOn shows the picMusicOff image after the switch.
        Assert.Contains("picMusicOn [picMusicOff]", run.DumpAfter("Global/OptUI"));
        Assert.Contains("[device] view AboutUs", run.Output);
        Assert.Contains("m_btnLogoutText \"" + LocalLang.UITxtConst.BTNLOGOUT + "\"", run.DumpAfter("Global/OptUI"));
        Assert.StartsWith("picBgWhole (off)", run.DumpAfter("Global/OptUI/picBgWhole").Trim());
    }

    [Fact]
    public void LoggingOutFromTheOptionsScreenAsksFirstThenLogsInAgain()
    {
        // Going to the park and opening the family tab asks the server for the club list
        // (familylist/1).
        const string Clubs = "click Global/FixUi/parkTt\nwait 30\nclick Park/Park/cam/Friend/tfFamily\nwait 20\n";
        // Clubs is visited before the logout and again after it. The CreateFamily window is closed
        // and the yard entered first, so that the options toolbar is reachable.
        GameRun run = GameRun.Play(GameRun.Login + Clubs + "click Global/CreateFamily/BgClose/close\nclick Global/FixUi/yardTt\nwait 60\n" +
            "click Global/FixUi/optTt\nwait 5\nclick Global/OptUI/m_btnLogoutText\nwait 2\n" +
            "dump Global/MsgConfirmUI/Panel/Content\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 30\n" + Clubs);
        // The logout button asks first with message 10037, and BtnOk confirms it.
        Assert.Contains(MsgManager.GetMsgContent("10037"), run.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
        // the saved account logs in at once
        Assert.Equal(2, run.Sent("l/1").Count);
        // The user data request ud is sent again along with the second login.
        Assert.Equal(2, run.Sent("ud").Count);
        // the club list of before is forgotten and asked for anew
        Assert.Equal(2, run.Sent("familylist/1").Count);
    }

    [Fact]
    public void APlantsCountdownShowsItsNameItsStagesAndTheTimeLeft()
    {
        const string garden = "Global/House/yard/Garden/";
        // The canned farm reply puts plant 4f00100b on land 1. Its flower child, clicked after
        // entering the farm, opens the countdown panel "show".
        string farm = "{\"farmmsg_new/1\": {\"fard\": {\"farm_data_json\": {\"flower\": {\"4f00100b\": 6}, \"1\": {\"fari\": 1, " +
            "\"fars\": 1, \"farit\": \"4f00100b\", \"farst\": 2, \"opt_time\": \"2024-05-02 08:30:00\", \"fardeath\": \"2030-01-01 00:00:00\"}}}}}";
        GameRun run = GameRun.Play(GameRun.Login + "click Global/FixUi/yardTt\nwait 60\nclick " + garden + "landCell1\nwait 2\n" +
            "click " + garden + "enterFarm\nwait 2\nclick " + garden + "landCell1/flower\nwait 40\ndump " + garden + "landCell1/show", farm);
        string show = run.DumpAfter(garden + "landCell1/show");
        // The name comes from the plant's type in the canned reply.
        Assert.Contains("name \"Rose\"", show);
        Assert.Contains("stage \"" + LocalLang.Farm.grow_stage5 + "\"", show);
        Assert.Contains("stageNext \"" + LocalLang.Farm.grow_stage6 + "\"", show);
        // six numbers of one digit each (tens and units of hours, minutes, seconds) and two colons
        Assert.Equal(6, show.Split('\n').Count(l => l.Trim().StartsWith("0 [")));
        Assert.Equal(2, show.Split('\n').Count(l => l.Trim() == "colon"));
    }

    [Fact]
    public void TheMemoryOverlayShowsTheMachinesMemory()
    {
        // The 20 wait lets the overlay appear. Its handle is then dragged to where the yard button
        // is, and the overlay's position is read.
        GameRun run = GameRun.Play(GameRun.Login + "wait 20\ndump Ui/MemoryInfo\ndrag Ui/MemoryInfo/handle Global/FixUi/yardTt\npos Ui/MemoryInfo");
        string mem = run.DumpAfter("Ui/MemoryInfo");
        // Each label is matched by a pattern with a whole number of megabytes or a percentage,
        // since the machine's real memory varies.
        Assert.Matches("leftLable \"剩余内存: \\d+MB\"", mem);
        Assert.Matches("totalLable \"总 内 存: \\d+MB\"", mem);
        Assert.Matches("percentLable \"内存占用: \\d+%\"", mem);
        // dragged by its handle, the overlay moves
        Assert.DoesNotContain("(0.0, 10000.0, 0.0)", run.After("pos Ui/MemoryInfo")[0]);
    }
}
