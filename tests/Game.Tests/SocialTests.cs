/*
 * Drives the game through scripted GameRun.Play sessions to check its social features: the park's
 * friend and blacklist strips, neighbour houses, gifts, pet interactions and babies, the note box,
 * the robot's message setting and the ranking screens. Each test builds a script of click, wait,
 * type and dump steps. Some also pass canned server replies as JSON keyed by request route. The
 * test then checks the requests the client sent through Sent and the dumped scene nodes through
 * DumpAfter, Dumps and LastDump. Scripts are built from the shared prefixes Park, VisitJerry and
 * PressRow, so each test starts from the state its prefix leaves: logged in, in the park, or
 * inside Jerry's home.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 4: friends and neighbours, gifts, interactions, private messages, rankings.</summary>
public class SocialTests
{
    // the park, from the toolbar; its friend strip hangs on the park's camera
    const string Park = GameRun.Login + "click Global/FixUi/parkTt\nwait 30\n";
    /// <summary>
    /// Every friend-list, blacklist and visit click below is built on this path, so a moved node
    /// under the park camera breaks all of those tests at once.
    /// </summary>
    const string Strip = "Park/Park/cam/Friend";
    // the friend Jerry (100002, the default friend list) is picked on the strip and visited
    const string VisitJerry = Park + "click " + Strip + "/FriendCurr/100002/bg\nwait 2\nclick " + Strip + "/visit\nwait 30\n";

    // ---- friends and neighbours ----

    [Fact]
    public void TheParksFriendListLoadsAndAVisitFromItEntersTheFriendsHome()
    {
        // The friend list is dumped before Jerry is picked, so that dump shows the list as first
        // loaded, while the UserUi dump after the visit shows whose home was entered.
        GameRun run = GameRun.Play(Park + "dump " + Strip + "/FriendCurr\n"
            + "click " + Strip + "/FriendCurr/100002/bg\nwait 2\nclick " + Strip + "/visit\nwait 30\ndump Global/UserUi");
        // Exactly one u/2 request must go out, with rc 1; a second friend-list request would make
        // Single fail.
        Assert.Equal(1, (int)run.Sent("u/2").Single()["rc"]);
        string cells = run.DumpAfter(Strip + "/FriendCurr");
        // Jerry's cell, named by his id 100002, must be the first child of FriendCurr, directly
        // after the header line.
        Assert.StartsWith("FriendCurr\n  100002\n", cells);
        Assert.Contains("nick \"Jerry\"", cells);
        Assert.Contains("lv \"4\"", cells);
        // Picking a cell and pressing visit sends u/1 carrying the picked friend's id in i.
        Assert.Equal("100002", (string)run.Sent("u/1").Single()["i"]);
        string bar = run.DumpAfter("Global/UserUi");
        Assert.Contains("GUIText \"Jerry\"", bar);
        Assert.Contains("GUIText \"4\"", bar);
        // The log line is matched exactly as the game prints it, including its double space.
        Assert.Contains("enter  100002 house!", run.Output);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheFriendListTurnsAPageForwardAndBackToTheStart()
    {
        // twelve friends, highest level first; eight cells a list
        JArray d = new JArray();
        // With lvl 30 - k, the friends arrive highest level first in id order: 100010 at level 30
        // down to 100021 at level 19.
        for (int k = 0; k < 12; k++)
            d.Add(new JObject { ["p_n"] = (20 + k).ToString(), ["i"] = (100010 + k).ToString(), ["di"] = 1, ["n"] = "RnJk", ["name"] = "THVja3k=",
                ["us"] = "0", ["s"] = "1", ["t"] = 2, ["lvl"] = 30 - k, ["lft"] = "2024-05-02 09:00:00" });
        // The u/2 reply the strip pages through is rm "1" with d holding the twelve rows.
        string replies = new JObject { ["u/2"] = new JObject { ["rm"] = "1", ["d"] = d } }.ToString();
        GameRun run = GameRun.Play(Park + "click " + Strip + "/next\nwait 30\ndump " + Strip + "/FriendCurr\n"
            + "click " + Strip + "/prevAll\nwait 30\ndump " + Strip, replies);
        // With eight cells a page, next shows the ninth friend first (k = 8, id 100018, level 22),
        // and that page holds the last four.
        Assert.StartsWith("FriendCurr\n  100018\n", run.DumpAfter(Strip + "/FriendCurr"));
        string back = run.DumpAfter(Strip);
        // prevAll returns to the first page, so the first cell under FriendCurr in the whole-strip
        // dump, indented four spaces, is 100010 again.
        Assert.StartsWith("    100010\n", back.Substring(back.IndexOf("  FriendCurr\n") + "  FriendCurr\n".Length));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ANeighboursHouseShowsTheirInfoAndTheirFriendButtonAsksToBeFriends()
    {
        // the entry may have opened the panel on house 11 already: it is closed first
        string room = "Park/Park/Curr/11";
        // The close click comes before the house click, so the dump sees the panel that the house
        // click opened.
        GameRun run = GameRun.Play(Park + "click " + room + "/NbInfo/bgT\nclick " + room + "\nwait 2\ndump " + room + "/NbInfo\n"
            + "click " + room + "/NbInfo/beFrd\nwait 10\ndump " + room + "/NbInfo/beFrd");
        string info = run.DumpAfter(room + "/NbInfo");
        Assert.Contains("nick \"Amy\"", info);
        Assert.Contains("lv \"2\"", info);
        Assert.Contains("visit [visitTt]", info);
        Assert.Contains("  beFrd\n", info);
        // The friend button sends u/5 with the neighbour's id, 100003, in i, and afterwards the
        // button is shown as off.
        Assert.Equal("100003", (string)run.Sent("u/5").Single()["i"]);
        Assert.StartsWith("beFrd (off)", run.DumpAfter(room + "/NbInfo/beFrd"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void SomeoneTakenOffTheBlackListLeavesTheShownList()
    {
        // A single blacklisted user, 100009, is given as the u/23 reply, so the blacklist holds
        // exactly one row.
        string replies = "{\"u/23\": {\"rm\": \"1\", \"d\": [{\"p_n\": \"30\", \"i\": \"100009\", \"di\": 1, \"n\": \"Wm9l\", \"us\": \"1\", \"lvl\": 9}]}}";
        // Visit on a blacklist row is followed by a press of BtnOk in the confirmation window
        // before u/25 is checked.
        GameRun run = GameRun.Play(Park + "click " + Strip + "/m_blacklistBtn\nwait 2\ndump " + Strip + "/BlacklistCurr\n"
            + "click " + Strip + "/BlacklistCurr/100009/bg\nwait 2\nclick " + Strip + "/visit\nwait 2\n"
            + "click Global/MsgConfirmUI/Panel/BtnOk\nwait 10\ndump " + Strip, replies);
        Assert.Contains("nick \"Zoe\"", run.DumpAfter(Strip + "/BlacklistCurr"));
        Assert.Equal("100009", (string)run.Sent("u/25").Single()["i"]);
        string strip = run.DumpAfter(Strip);
        // With the only row removed, the first cell under BlacklistCurr is the one named -1, and
        // 100009 appears nowhere in the strip dump.
        Assert.StartsWith("    -1\n", strip.Substring(strip.IndexOf("  BlacklistCurr\n") + "  BlacklistCurr\n".Length));
        Assert.DoesNotContain("100009", strip);
    }

    // ---- gifts ----

    [Fact]
    public void AGiftSentInAFriendsHomeIsPaidAndTheGiftScreenShowsTheMoneyLeft()
    {
        // The gift screen is opened from the toolbar inside Jerry's home, then the first gift row
        // is chosen and sent.
        GameRun run = GameRun.Play(VisitJerry + "click Global/UserUi/picGiftSend\nwait 30\n"
            + "click Global/GiftUI/row0\nclick Global/GiftUI/btnSend\nwait 10\ndump Global/GiftUI");
        // g/2 carries the receiver in u and the gift's item id in i.
        JObject send = run.Sent("g/2").Single();
        Assert.Equal("100002", (string)send["u"]);
        Assert.Equal("20100001", (string)send["i"]);
        string ui = run.DumpAfter("Global/GiftUI");
        Assert.Contains("txtTitle \"Jerry\"", ui);
        // Coins fall from the 1000 that the toolbar shows at login to 900, while bones stay at 50,
        // so the screen shows the balance after payment.
        Assert.Contains("txtMoney \"Coins 900  Bones 50\"", ui);
        Assert.Contains("txtInfo \"Ball -> Jerry\"", ui);
        // The trailing bracket matches whichever image the letter button shows.
        Assert.Contains("  btnLetter [", ui);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AGiftWaitingAtTheDoorIsTakenIn()
    {
        // "g"/1 at login says a gift from 1002 waits (s 1): it shows on the door
        GameRun run = GameRun.Play(GameRun.Login + "dump Global/House/m_firstDoorGift\nclick Global/House/m_firstDoorGift\nwait 10");
        // Before the click, the door gift node is shown rather than marked (off).
        Assert.DoesNotContain("(off)", run.DumpAfter("Global/House/m_firstDoorGift"));
        // Taking the gift sends g/3 with the giver in fu, the item in i and idx "1".
        JObject take = run.Sent("g/3").Single();
        Assert.Equal("1002", (string)take["fu"]);
        Assert.Equal("20100001", (string)take["i"]);
        Assert.Equal("1", (string)take["idx"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AGiftDearerThanTheMoneyIsNotSent()
    {
        // The only gift on offer, item 20100001, costs 5000, more than the 1000 coins, and gd
        // lists no waiting gifts.
        string replies = "{\"g/1\": {\"gl\": [{\"i\": \"20100001\", \"p\": 5000, \"c\": 0, \"l\": 1, \"gp\": \"\"}], \"gd\": []}}";
        GameRun run = GameRun.Play(VisitJerry + "click Global/UserUi/picGiftSend\nwait 30\n"
            + "click Global/GiftUI/row0\nclick Global/GiftUI/btnSend\nwait 10\ndump Global/GiftUI/txtMoney\ndump Global/MsgConfirmUI/Panel/Content", replies);
        // No g/2 leaves the client, the MsgManager text for 10011 is shown, and the money stays at
        // 1000.
        Assert.Empty(run.Sent("g/2"));
        Assert.Equal("Content \"" + MsgManager.GetMsgContent("10011") + "\"", run.DumpAfter("Global/MsgConfirmUI/Panel/Content").Trim());
        Assert.Equal("txtMoney \"Coins 1000  Bones 50\"", run.DumpAfter("Global/GiftUI/txtMoney").Trim());
    }

    [Fact]
    public void AGiftTheServerRefusesIsToldAndLeavesTheMoney()
    {
        GameRun run = GameRun.Play(VisitJerry + "click Global/UserUi/picGiftSend\nwait 30\n"
            + "click Global/GiftUI/row0\nclick Global/GiftUI/btnSend\nwait 10\ndump Global/MsgConfirmUI/Panel/Content\ndump Global/GiftUI/txtMoney",
            "{\"g/2\": {\"rm\": \"1\", \"rt\": \"1\"}}");
        // Here the send does go out once, but the rt "1" reply shows message 10095 and the coins
        // stay at 1000; compared with 95, the cost is taken only on an accepted send.
        Assert.Single(run.Sent("g/2"));
        Assert.Equal("Content \"" + MsgManager.GetMsgContent("10095") + "\"", run.DumpAfter("Global/MsgConfirmUI/Panel/Content").Trim());
        Assert.Equal("txtMoney \"Coins 1000  Bones 50\"", run.DumpAfter("Global/GiftUI/txtMoney").Trim());
    }

    [Fact]
    public void AcceptingAPetsConfessionInTheInteractionsTabChangesTheRelation()
    {
        // Inside Jerry's home, the first row of the interactions tab is pressed and the TipDlg
        // confirmation is accepted.
        GameRun run = GameRun.Play(VisitJerry + "click Global/UserUi/guiMsgs\nwait 10\nclick Global/NewsUI/tabInter\nwait 2\n"
            + "click Global/NewsUI/row0\nwait 2\nclick Global/TipDlg/Panel/BtnOk\nwait 10\ndump Global/NewsUI/rowTxt0");
        // g/6 names Jerry in u and both pets as di 1 and tdi 1.
        JObject accept = run.Sent("g/6").Single();
        Assert.Equal("100002", (string)accept["u"]);
        Assert.Equal(1, (int)accept["di"]);
        Assert.Equal(1, (int)accept["tdi"]);
        // Compared with 155, the row loses its (OK?) suffix once accepted, while Lv2 and 260 stay.
        Assert.Equal("rowTxt0 \"Jerry  Lv2  260\"", run.DumpAfter("Global/NewsUI/rowTxt0").Trim());
    }

    // ---- interactions ----

    [Fact]
    public void VisitingAFriendAsksForThePetsRelationsAndTheInteractionsTabShowsThem()
    {
        GameRun run = GameRun.Play(VisitJerry + "click Global/UserUi/guiMsgs\nwait 10\nclick Global/NewsUI/tabInter\nwait 2\ndump Global/NewsUI/rowTxt0");
        // Entering a friend's home sends i/9 with that friend in tu.
        Assert.Equal("100002", (string)run.Sent("i/9").Single()["tu"]);
        Assert.Equal("rowTxt0 \"Jerry  Lv2  260  (OK?)\"", run.DumpAfter("Global/NewsUI/rowTxt0").Trim());
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void APetsBabyIconAsksForABabyAndGoingOnStartsItsBabyTimer()
    {
        // the pet's baby time is over; it is male, so the new timer is its own
        string replies = GameRun.Ud(ud => { ud["dd"][0]["bt"] = 0; ud["dd"][0]["s"] = "1"; },
            "{\"i/104\": {\"bbd\": [{\"u\": \"100001\", \"di\": 1, \"tu\": \"100002\", \"tdi\": 1}]}}");
        // In order, the script presses the baby icon, the confirmation, BabyUI's btnOk and then
        // btnGo; the test checks that i/104, i/106 and i/103 each went out once.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/100001_1/babyIcon\nwait 2\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 10\n"
            + "click Global/BabyUI/btnOk\nwait 10\ndump Global/BabyUI/txtContent\nclick Global/BabyUI/btnGo\nwait 10\ndump Global", replies);
        Assert.Equal(1, (int)run.Sent("i/104").Single()["di"]);
        JObject rate = run.Sent("i/106").Single();
        Assert.Equal("100002", (string)rate["tu"]);
        Assert.Equal(1, (int)rate["tdi"]);
        Assert.Equal("txtContent \"Chance of a baby: 60%\"", run.DumpAfter("Global/BabyUI/txtContent").Trim());
        Assert.Single(run.Sent("i/103"));
        string after = run.DumpAfter("Global");
        // After btnGo, BabyUI is gone and the congratulation naming the player's pet Kitty is
        // shown.
        Assert.Contains("Content \"Congratulations! Kitty is going to have a baby.\"", after);
        Assert.DoesNotContain("BabyUI", after);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AVisitedPetsBabyIconAsksForABabyWithThePlayersPetThatMayHaveOne()
    {
        // the first of the player's two pets may have a baby with Jerry's pet, the second may not
        JObject replies = JObject.Parse(GameRun.Ud(ud => ud["dd"] = new JArray(ud["dd"][0], ((JObject)ud["dd"][0]).DeepClone()), "{\"i/9\": {\"iad\": [{\"u\": \"100001\", \"di\": 1, \"tu\": \"100002\", \"tdi\": 1, \"bb\": 8}]}}"));
        replies["ud"]["dd"][1]["di"] = 2;
        // Jerry's default u/1 reply is taken from Replies, his pet's bt is set to 0, and the reply
        // is put back into this run's replies.
        JObject jerry = (JObject)GameRun.Replies()["u/1"];
        jerry["dd"][0]["bt"] = 0;
        replies["u/1"] = jerry;
        GameRun run = GameRun.Play(VisitJerry + "click Global/100002_1/babyIcon\nwait 2\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 10", replies.ToString());
        // i/104 picks di 1, the player's pet named in the i/9 pairing, together with Jerry's pet,
        // tdi 1.
        JObject ask = run.Sent("i/104").Single();
        Assert.Equal("100002", (string)ask["tu"]);
        Assert.Equal(1, (int)ask["di"]);
        Assert.Equal(1, (int)ask["tdi"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ABabyThatDoesNotComeTellsTheTriesLeftAndClosesTheScreen()
    {
        // The i/103 reply carries rm "1" and rt "3"; message 10126 is filled with that 3 and
        // BabyUI closes.
        string replies = GameRun.Ud(ud => ud["dd"][0]["bt"] = 0, "{\"i/103\": {\"rm\": \"1\", \"rt\": \"3\", \"xc\": \"2\"}}");
        GameRun run = GameRun.Play(GameRun.Login + "click Global/100001_1/babyIcon\nwait 2\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 10\n"
            + "click Global/BabyUI/btnGo\nwait 10\ndump Global", replies);
        Assert.Single(run.Sent("i/103"));
        string after = run.DumpAfter("Global");
        Assert.Contains("Content \"" + MsgManager.GetMsgContent("10126", new[] { "3" }) + "\"", after);
        Assert.DoesNotContain("BabyUI", after);
    }

    [Fact]
    public void AFriendsPetOpensItsPanelAndEachActionSendsItsRequestAboutBothPets()
    {
        // The i/2 reply sets v to 275, which then appears in the panel's relation line at 216.
        GameRun run = GameRun.Play(VisitJerry + "click Global/100002_1\nwait 5\nclick Global/InterUI/btnAct0\nwait 5\ndump Global/InterUI\n"
            + "click Global/InterUI/btnAct3\nclick Global/InterUI/btnAct4\nclick Global/InterUI/btnAct5\nclick Global/InterUI/btnAct2\nwait 30\n"
            + "click Global/GiftUI/row0\nclick Global/GiftUI/btnSend\nwait 10", "{\"i/2\": {\"im\": \"1\", \"v\": \"275\"}}");
        string ui = run.DumpAfter("Global/InterUI");
        Assert.Contains("txtTitle \"Lucky\"", ui);
        Assert.Contains("txtInter \"Kitty & Lucky  Lv2  275\"", ui);
        // Each of these five requests must go out exactly once, naming Jerry and both pets.
        foreach (string req in new[] { "i/2", "g/9", "i/100", "i/4", "g/11" })
        {
            JObject r = run.Sent(req).Single();
            // Some requests carry the other player as tu and others as u, so whichever is present
            // is checked.
            Assert.Equal("100002", (string)(r["tu"] ?? r["u"]));
            Assert.Equal(1, (int)r["di"]);
            Assert.Equal(1, (int)r["tdi"]);
        }
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // ---- private messages ----

    [Fact]
    public void TheNoteBoxShowsNewMailAndAsksForTheNotesOfTheHomesOwner()
    {
        // new mail waits (hne); the box is pressed at home, then in Jerry's home
        GameRun run = GameRun.Play(GameRun.Login + "dump Global/House/msgBox\nclick Global/House/msgBox\nwait 10\ndump Global/House/msgBox\n"
            + VisitJerry.Substring(GameRun.Login.Length) + "click Global/House/msgBox\nwait 10", GameRun.Ud(ud => ud["hne"] = 1));
        // The first msgBox dump shows the new-mail image; LastDump reads the later dump, taken
        // after the box was opened, which shows the plain image.
        Assert.Equal("msgBox [msgTt_new]", run.DumpAfter("Global/House/msgBox").Trim());
        Assert.Equal("msgBox [msgTt]", run.LastDump("Global/House/msgBox").Trim());
        // em/1 goes out once per press, each naming the owner of the home it was pressed in: the
        // player first, then Jerry.
        Assert.Equal(new[] { "100001", "100002" }, run.Sent("em/1").Select(r => (string)r["u"]).ToArray());
    }

    [Fact]
    public void TheRobotOpensThePrivateMessageSettingWhichIsSentOnClosing()
    {
        // the friend card (cfe) runs: the robot shows
        string replies = GameRun.Ud(ud => ud["upda"]["cfe"] = "2024-06-01 00:00:00");
        GameRun run = GameRun.Play(GameRun.Login + "click Global/UserUi/picRobot0\nwait 5\ndump Global/RobotUI\n"
            + "click Global/RobotUI/txtBtn\nclick Global/RobotUI/btnClose\nwait 5\ndump Global", replies);
        string ui = run.DumpAfter("Global/RobotUI");
        // The expected text contains its \n escapes at exactly the places the dump shows them.
        Assert.Contains("txtContent \"Your VIP card ends in 2\\n024-06-01 00:00:00. Rem\\nember to renew it.\"", ui);
        Assert.Contains("txtBtn \"" + LocalLang.ALLOW_STRANGER_MSG + "\"", ui);
        // Pressing txtBtn once and then closing sends a single up/11 with mfrdlmsg 1.
        Assert.Equal(1, (int)run.Sent("up/11").Single()["mfrdlmsg"]);
        Assert.DoesNotContain("RobotUI", run.DumpAfter("Global"));
    }

    // ---- rankings ----

    // Ann's row (the first) is pressed, then one of its buttons
    const string PressRow = "click Global/CPhbUI/dragParent/msgNameText\nwait 2\nclick Global/CPhbUI/dragParent/";

    [Fact]
    public void EachRankingTabLoadsItsListAndShowsTheEntriesInOrder()
    {
        // the player's own entry (Tom) is second; the level tab's list is empty
        string list = "{\"dphb\": ["
            + "{\"u\": \"100002\", \"pn\": \"20002\", \"o\": 1, \"n\": \"QW5u\", \"v\": 99, \"id\": \"3\", \"fname\": \"\"},"
            + "{\"u\": \"100001\", \"pn\": \"20001\", \"o\": 2, \"n\": \"VG9t\", \"v\": 94, \"id\": \"6\", \"fname\": \"\"},"
            + "{\"u\": \"100003\", \"pn\": \"20003\", \"o\": 3, \"n\": \"Qm9i\", \"v\": 89, \"id\": \"4\", \"fname\": \"\"},"
            + "{\"u\": \"100004\", \"pn\": \"20004\", \"o\": 4, \"n\": \"Q2F0\", \"v\": 79, \"id\": \"5\", \"fname\": \"\"}],"
            + "\"mphb\": {\"u\": \"100001\", \"pn\": \"20001\", \"o\": 2, \"n\": \"VG9t\", \"v\": 94, \"id\": \"6\", \"fname\": \"\"}}";
        // The phb/1 replies are given as an array: the list, then an empty list for the level tab,
        // then the list again for the tabs after it.
        string replies = "{\"phb/1\": [" + list + ", {\"dphb\": []}, " + list + "]}";
        string tabs = "";
        // Together with the opening tab and the level tab, these six clicks make the eight phb/1
        // requests checked at 281.
        foreach (string icon in new[] { "ImgtbCoins", "ImgtbRenqi", "ImgtbLove", "imgtbFamily", "ImgtbBeautyCup", "ImgtbVIP" })
            tabs += "click Global/CPhbUI/" + icon + "\nwait 5\n";
        // an empty row pressed, then Ann's row and Tom's own (the first of the second background)
        string rowsPressed = "click Global/CPhbUI/dragParent/msgNameText\nwait 2\ndump Global/CPhbUI/dragParent\n" + tabs + "dump Global/CPhbUI\n"
            + "click Global/CPhbUI/dragParent/msgNameText\nwait 2\ndump Global/CPhbUI/dragParent\n"
            + "click Global/CPhbUI/dragParent/ImgTextbgMid2\nwait 2\ndump Global/CPhbUI/dragParent\n";
        GameRun run = GameRun.Play(Park + "click Global/FixUi/picMenuParkOpen\nwait 10\nclick Global/FixUi/picCharts\nwait 10\n"
            + "dump Global/CPhbUI/dragParent\nclick Global/CPhbUI/ImgtbLevel\nwait 5\n" + rowsPressed + PressRow + "picSend\nwait 30\ndump Global/GiftUI/txtTitle\n"
            + PressRow + "bgVisit\nwait 30", replies);
        // the server's day (a Thursday) picks the first tab: the family ranking
        Assert.Equal(new[] { 4, 0, 1, 2, 3, 4, 5, 6 }, run.Sent("phb/1").Select(r => (int)r["t"]).ToArray());
        // Every ranking request asks with p "0".
        Assert.All(run.Sent("phb/1"), r => Assert.Equal("0", (string)r["p"]));
        string rows = run.DumpAfter("Global/CPhbUI/dragParent");
        int ann = rows.IndexOf("msgNameText \"Ann\""), bob = rows.IndexOf("msgNameText \"Bob\""), cat = rows.IndexOf("msgNameText \"Cat\"");
        // Ann comes before Bob, who comes before Cat: entries follow the o order of the reply.
        Assert.True(ann > 0 && ann < bob && bob < cat);
        Assert.Contains("msgOrderText \"1\"\n  msgNOText \"20002\"\n  msgNameText \"Ann\"\n  msgValue \"99\"", rows);
        string ui = run.DumpAfter("Global/CPhbUI");
        Assert.Contains("GUIText \"" + LocalLang.VIP + "\"", ui);
        // MY_PHB is followed by 2, the o of the mphb entry, which is the player's own place.
        Assert.Contains("txtMyPHB \"" + LocalLang.PhbConst.MY_PHB + "2\"", ui);
        // a tab opens with no row's buttons shown; a pressed empty row shows none, Ann's row its own
        // (which take presses), the player's own row none
        string[] dumps = run.Dumps("Global/CPhbUI/dragParent");
        // There are four dragParent dumps: on opening, after pressing a row of the empty level
        // list, after pressing Ann's row on the last tab, and after pressing Tom's row.
        Assert.Equal(4, dumps.Length);
        Assert.DoesNotContain("msgNameText \"Ann\"", dumps[1]);
        Assert.All(new[] { dumps[0], ui, dumps[1], dumps[3] }, d => Assert.DoesNotContain("bgVisit [bgVisit]", d));
        Assert.Contains("msgNameText \"Ann\"\n  msgValue \"99\"\n  ImgTextbgMid [ImgTextbgMid]\n  bgVisit [bgVisit]\n  picSend [picSend]\n", dumps[2]);
        // The dump holds exactly one bgVisit line, so only the pressed row shows its buttons.
        Assert.Single(dumps[2].Split('\n'), l => l == "  bgVisit [bgVisit]");
        // picSend on Ann's row opens a gift screen titled with her name, and bgVisit then enters
        // home 100002.
        Assert.Equal("txtTitle \"Ann\"", run.DumpAfter("Global/GiftUI/txtTitle").Trim());
        Assert.Contains("enter  100002 house!", run.Output);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheContestRankingOpensAfterAVisitFromTheRankings()
    {
        // the rankings stay loaded, hidden, after the visit; the contest's own are built anew
        string list = "{\"phb/1\": {\"dphb\": [{\"u\": \"100002\", \"pn\": \"20002\", \"o\": 1, \"n\": \"QW5u\", \"v\": 99, \"id\": \"3\", \"fname\": \"\"}],"
            + " \"mphb\": {\"u\": \"100001\", \"pn\": \"20001\", \"o\": 2, \"n\": \"VG9t\", \"v\": 94, \"id\": \"6\", \"fname\": \"\"}}}";
        GameRun run = GameRun.Play(Park + "click Global/FixUi/picMenuParkOpen\nwait 10\nclick Global/FixUi/picCharts\nwait 10\nclick Global/CPhbUI/ImgtbCoins\nwait 5\n"
            + PressRow + "bgVisit\nwait 30\nclick Global/FixUi/parkTt\nwait 60\nclick Global/FixUi/picMenuParkOpen\nwait 10\nclick Global/FixUi/butyTt\nwait 60\n"
            + "click Global/FixUi/picCharts(Clone)\nwait 10\ndump Global/CPhbUI", list);
        // The last phb/1 asks for t 16, the ranking opened from the cloned charts button after the
        // visit.
        Assert.Equal(16, (int)run.Sent("phb/1").Last()["t"]);
        string ui = run.DumpAfter("Global/CPhbUI");
        Assert.Contains("GUIText \"" + LocalLang.BeautyPHBConst.TITLE + "\"", ui);
        // MY_TICKET is followed by 94, the v of the player's mphb entry.
        Assert.Contains("myTicket \"" + LocalLang.BeautyPHBConst.MY_TICKET + "94\"", ui);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }
}
