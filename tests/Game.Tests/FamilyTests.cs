/*
 * Exercises the club screens, from the list, search and joining through creation, members, chat
 * and log, ranks, info edits, upgrades, facilities and donations to the shop and the tree, by
 * running command scripts through GameRun.Play and checking the requests sent and the dumped
 * screen text. Names, nicknames, declarations and messages travel base64-encoded, so B64 is used
 * both to build reply data and to compare sent fields. Player turns a level, a club id, a post and
 * money into reply overrides, and Leader is the player most of the job tests run as. The tests
 * after the rules marker check refusals, whether from the player's level, money or rights or from
 * the server.
 */
using System;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 5: the club — its list, creating one, members, chat, ranks, info, facilities, donations, shop and tree.</summary>
public class FamilyTests
{
    // the park's friend strip holds the button to the clubs
    const string ToClubs = "click Global/FixUi/parkTt\nwait 30\nclick Park/Park/cam/Friend/tfFamily\nwait 20\n";
    const string List = "Global/CreateFamily/listViewRoot/listView";
    const string Home = "Global/CreateFamily/HomePageUI/";
    // a player in a club enters it from the list's create button
    const string EnterClub = ToClubs + "click " + Home + "t_create\nwait 20\n";
    const string Page = "Global/Family/FMainPageUI/parent/";
    const string Tip = "Global/TipDlg/Panel";

    /// <summary>
    /// Base64 of the UTF-8 bytes, the form the club texts take in requests and replies.
    /// </summary>
    static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }

    /// <summary>The default replies' player data with a level, a club and a post, and money; plus other replies.</summary>
    static string Player(int lvl, int familyId = 0, int post = 0, int coins = 1000, int bones = 50, string more = null, int bound = 10)
    {
        // The lambda edits the default replies' player data: upda holds the level, club id and
        // post, md the coins (gm), bones (rmb) and bound bones (bind_rmb). With the defaults the
        // player is in no club (0), holds post 0, 1000 coins, 50 bones and 10 bound bones, and
        // `more` is passed on as further reply JSON.
        return GameRun.Ud(ud =>
        {
            ud["upda"]["lvl"] = lvl;
            ud["upda"]["family_id"] = familyId;
            ud["upda"]["post"] = post;
            ud["md"]["gm"] = coins;
            ud["md"]["rmb"] = bones;
            ud["md"]["bind_rmb"] = bound;
        }, more);
    }

    // the leader of club 1 (the default replies' first club), with money to spare
    static readonly string Leader = Player(40, 1, 100, 6000, 500);

    static int Rows(string dump, string row)
    {
        // Only lines whose trimmed text is exactly the row name count, so a hidden row, which
        // prints with " (off)" after it, is not counted.
        return dump.Split('\n').Count(l => l.Trim() == row);
    }

    [Fact]
    public void ClubListPagesSearchesAndSendsAnApplication()
    {
        // a full first page of twenty clubs
        JArray page = new JArray();
        // The clubs have ids 11 to 30, are named Club 1 to Club 20 and hold funds of 1 to 20.
        for (int n = 1; n <= 20; n++)
            page.Add(new JObject { ["id"] = 10 + n, ["name"] = B64("Club " + n), ["level"] = 1, ["money"] = n, ["user_id"] = "2000" + n,
                ["nick_name"] = B64("Lee"), ["declaration"] = B64("Hi"), ["bulletin"] = "", ["people_cnt"] = 2, ["img_ver"] = 1,
                ["family_list_data_json"] = new JObject { ["shop_data"] = new JObject() } });
        GameRun run = GameRun.Play(GameRun.Login + ToClubs + "dump " + List + "\nclick " + Home + "t_more\nwait 10\ndump " + List + "\n"
            + "type " + Home + "yx_search Stars\nclick " + Home + "t_search\nwait 10\ndump " + List + "/HFamilyItem(Clone)\ndump " + Home + "txt_declaration\n"
            + "click " + Home + "t_join\nwait 10\ndump " + Tip + "/Content",
            Player(40, more: new JObject { ["familylist/1"] = new JObject { ["familyListData"] = page } }.ToString()));
        // The first request is for index 0 and t_more asks for index 1.
        Assert.Equal(new[] { 0, 1 }, run.Sent("familylist/1").Select(r => (int)r["idx"]));
        // A page of twenty clubs fills the list.
        Assert.Equal(20, Rows(run.DumpAfter(List), "HFamilyItem(Clone)"));
        Assert.Contains("txt_name \"Club 20\"", run.DumpAfter(List));
        Assert.Equal(B64("Stars"), (string)run.Sent("familylist/12").Single()["name"]);
        // The search's result and its declaration come from the default reply to familylist/12,
        // since only familylist/1 is overridden here.
        Assert.Contains("txt_name \"Stars\"", run.DumpAfter(List + "/HFamilyItem(Clone)"));
        Assert.Contains("\"Shine on\"", run.DumpAfter(Home + "txt_declaration"));
        // Id 2 is not among the page's 11 to 30, so the application goes to the club the search
        // selected.
        Assert.Equal(2, (int)run.Sent("familypeople/2").Single()["id"]);
        Assert.Contains("\"" + LocalLang.FAMILY_APPLY_SUC + "\"", run.DumpAfter(Tip + "/Content"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void CreatingAClubWantsANameThenSendsItAndOpensTheNewClub()
    {
        // The first create click is made with the name box still empty.
        string create = "click " + Home + "t_create\nwait 2\nclick Global/CreateFamily/CreateFamilyUI/t_createButton\ndump " + Tip + "/Content\n";
        GameRun run = GameRun.Play(GameRun.Login + ToClubs + create
            + "type Global/CreateFamily/CreateFamilyUI/yx_inputName Dog Lovers\nclick Global/CreateFamily/CreateFamilyUI/t_createButton\nwait 20\n"
            + "dump " + Page + "txt_fname\nclick Global/Family/BgClose/close\nwait 5\ndump Global", Player(40, coins: 6000, bones: 500));
        Assert.Contains("\"" + LocalLang.FAMILY_CREATE_NAME_NOT_NULL + "\"", run.DumpAfter(Tip + "/Content"));
        JObject sent = run.Sent("familylist/2").Single();
        Assert.Equal(B64("Dog Lovers"), (string)sent["name"]);
        // The creator's id and nickname are the logged-in player's, sent with the new name.
        Assert.Equal("100001", (string)sent["user_id"]);
        Assert.Equal(B64("Tom"), (string)sent["nick_name"]);
        Assert.Contains("\"Dog Lovers\"", run.DumpAfter(Page + "txt_fname"));
        // the full-screen close button closes the club
        Assert.DoesNotContain("\n  Family\n", run.DumpAfter("Global"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void MembersLoadAndTheLeaderAdmitsRefusesAndRemoves()
    {
        const string Mgr = "Global/Family/FMembermgrUI/";
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_look\nwait 10\ndump Global/Family/FMemberLookUI/t_itemParent\n"
            + "click Global/Family/FMemberLookUI/btn_close\nwait 2\nclick " + Page + "btn_fmembermgr\nwait 5\n"
            + "click " + Mgr + "tab_apply\nwait 10\ndump " + Mgr + "list\n"
            + "click " + Mgr + "list/row0\nclick " + Mgr + "btn_agree\nclick " + Mgr + "list/row0\nclick " + Mgr + "btn_refuse\n"
            + "click " + Mgr + "tab_member\nclick " + Mgr + "list/row1\nclick " + Mgr + "btn_fire\nwait 5\ndump " + Mgr + "list", Leader);
        // Opening the member view loads the members once.
        Assert.Single(run.Sent("familypeople/4"));
        string members = run.DumpAfter("Global/Family/FMemberLookUI/t_itemParent");
        Assert.Contains("txt_name \"Bob\"", members);
        Assert.Contains("txt_zhiwei \"Member\"", members);
        string applicants = run.DumpAfter(Mgr + "list");
        // Applicant rows read name, two spaces, then the level.
        Assert.Contains("Cat  Lv25", applicants);
        // row0 is clicked twice: the first applicant (1003) leaves the list once admitted, so the
        // second row0 refuses the next one (1005).
        Assert.Equal("1003", (string)run.Sent("familypeople/5").Single()["t_user_id"]);
        Assert.Equal("1005", (string)run.Sent("familypeople/9").Single()["t_user_id"]);
        Assert.Equal("1002", (string)run.Sent("familypeople/6").Single()["t_user_id"]);
        // The second dump of the list is taken on the member tab after the removal: the admitted
        // applicant is now listed and the removed member (1002) is gone.
        string after = Output(run, "dump " + Mgr + "list", 1);
        Assert.Contains("Cat  Lv25", after);
        Assert.DoesNotContain("Bob", after);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ClubChatLoadsTheMessagesAndSendsOne()
    {
        // The reply to the fetch made after sending holds the player's own message.
        string mine = "{\"familymsg/4\": {\"familyMsgData\": [{\"user_id\": \"100001\", \"nick_name\": \"" + B64("Tom") + "\", \"g_c\": \"2024-05-02 09:30:00\", \"content\": \"" + B64("Hi all") + "\", \"type\": 1}]}}";
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "dump Global/Family/listViewRoot\nclick " + Page + "btn_lvmsg\nwait 5\n"
            + "type Global/LeaveMsgUI/input Hi all\nclick Global/LeaveMsgUI/btn_ok\nwait 10\ndump Global/Family/listViewRoot/listViewParent/FItemEvent(Clone)",
            Player(40, 1, 100, more: mine));
        JObject load = run.Sent("familymsg/1").Single();
        Assert.Equal(1, (int)load["type"]);
        // An event row shows the sender's nickname in brackets and the message cut short.
        Assert.Contains("\"【Bob】Who waters t\"", run.DumpAfter("Global/Family/listViewRoot"));
        JObject sent = run.Sent("familymsg/2").Single();
        Assert.Equal(B64("Hi all"), (string)sent["content"]);
        Assert.Equal("100001", (string)sent["user_id"]);
        // After sending, one fetch brings the new message, which fills a fresh event row.
        Assert.Single(run.Sent("familymsg/4"));
        Assert.Contains("\"【Tom】Hi all\"", run.DumpAfter("Global/Family/listViewRoot/listViewParent/FItemEvent(Clone)"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheClubLogAsksForOlderPagesUntilAShortOne()
    {
        JArray full = new JArray(), last = new JArray();
        // Notes 0 to 19 go to the first page and 20 to 24 to the second.
        for (int n = 0; n < 25; n++)
            (n < 20 ? full : last).Add(new JObject { ["user_id"] = "1002", ["nick_name"] = B64("Bob"), ["g_c"] = "2024-05-01 10:00:00", ["content"] = B64("Note " + n), ["type"] = 1 });
        // The array gives the log request two replies; only the first carries a g_c.
        JObject pages = new JObject { ["familymsg/1"] = new JArray(new JObject { ["familyMsgData"] = full, ["g_c"] = "2024-04-30 00:00:00" }, new JObject { ["familyMsgData"] = last }) };
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "dump " + Page + "btn_more\nclick " + Page + "btn_more\nwait 10\ndump " + Page + "btn_more",
            Player(40, 1, 100, more: pages.ToString()));
        // The first request asks for index 0 and the button for index 1.
        Assert.Equal(new[] { 0, 1 }, run.Sent("familymsg/1").Select(r => (int)r["idx"]));
        // a page of twenty leaves more to ask for; the five of the next page are the last
        string[] more = run.Dumps(Page + "btn_more");
        // Dumps gives every dump of the path in order: before the click and after it.
        Assert.StartsWith("btn_more\n", more[0]);
        Assert.StartsWith("btn_more (off)", more[1]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheLeaderRenamesARankTogglesAPermissionAndSaves()
    {
        const string Row = "Global/Family/FPostMgrUI/posts/post104/";
        // btn_right is pressed once to start the rename and once more after typing; checkbox 8 is
        // then toggled before saving.
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_fmgr\nwait 10\nclick Global/Family/FamilyMgrUI/btn_post\nwait 5\n"
            + "click Global/Family/FPostMgrUI/posts/post104\nclick " + Row + "btn_right\ntype " + Row + "yx_input Gardener\nclick " + Row + "btn_right\n"
            + "click Global/Family/FPostMgrUI/authorys/authory8/checkBox\nclick Global/Family/FPostMgrUI/btn_save\nwait 5\ndump " + Row + "txt_name", Leader);
        Assert.Single(run.Sent("familypost/1"));
        // The save sends one request per rank, and this picks out rank 104.
        JObject saved = run.Sent("familypost/4").Single(r => (int)r["post"] == 104);
        Assert.Equal(B64("Gardener"), (string)saved["post_name"]);
        // the helper's mask 2 with the declaration bit 8
        Assert.Equal(10, (int)saved["post_limit"]);
        // Five ranks are saved, the renamed one among them.
        Assert.Equal(5, run.Sent("familypost/4").Count);
        Assert.Contains("\"Gardener\"", run.DumpAfter(Row + "txt_name"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ClubInfoEditsTheDeclarationTheBulletinAndTheName()
    {
        const string Info = "Global/Family/FInfoMgrUI/";
        const string Edit = "Global/Family/FDelcareUI/";
        // the club has no declaration and a bulletin longer than a shown line
        JObject clubs = (JObject)GameRun.Replies()["familylist/1"];
        clubs["familyListData"][0]["declaration"] = "";
        clubs["familyListData"][0]["bulletin"] = B64("Water the tree at noon and at six, every day");
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_fmgr\nwait 10\nclick Global/Family/FamilyMgrUI/btn_info\nwait 5\n"
            + "click " + Info + "btn_modifyGG\nwait 3\ndump " + Edit + "yx_input\nclick " + Edit + "btn_close\nwait 3\n"
            + "click " + Info + "btn_modifyXY\nwait 3\ndump " + Edit + "yx_input\ntype " + Edit + "yx_input Friends of dogs\nclick " + Edit + "btn_ok\nwait 5\ndump " + Tip + "/Content\n"
            + "click " + Info + "btn_modifyGG\nwait 3\ntype " + Edit + "yx_input Meet at noon\nclick " + Edit + "btn_ok\nwait 5\n"
            + "click " + Info + "btn_modifyName\nwait 3\ntype " + Edit + "yxInputName Dog Club\nclick " + Edit + "btn_ok\nwait 5\ndump Global/Family/FInfoMgrUI\n"
            + "click " + Info + "btn_close\nwait 3\ndump " + Page + "txt_fname", Player(40, 1, 100, 6000, 500, new JObject { ["familylist/1"] = clubs }.ToString()));
        // the bulletin is edited as stored, not as shown with its line breaks; the empty declaration's edit starts empty
        string[] inputs = run.Dumps(Edit + "yx_input");
        Assert.Contains("label \"Water the tree at noon and at six, every day\"", inputs[0]);
        Assert.Contains("label \"\"", inputs[1]);
        // Each edit has its own route: the declaration /6, the bulletin /7 and the name /16.
        Assert.Equal(B64("Friends of dogs"), (string)run.Sent("familylist/6").Single()["declaration"]);
        Assert.Contains("\"" + LocalLang.FAMILY_DEL_MODIFY_SUC + "\"", run.DumpAfter(Tip + "/Content"));
        Assert.Equal(B64("Meet at noon"), (string)run.Sent("familylist/7").Single()["bulletin"]);
        Assert.Equal(B64("Dog Club"), (string)run.Sent("familylist/16").Single()["name"]);
        string info = run.DumpAfter("Global/Family/FInfoMgrUI");
        Assert.Contains("txtMsgXY \"Friends of dogs\"", info);
        Assert.Contains("txtMsgGG \"Meet at noon\"", info);
        Assert.Contains("txtFName \"Dog Club\"", info);
        // no reply or data file gives the maintenance funds
        Assert.Contains("txtFix \"0\"", info);
        Assert.Contains("\"Dog Club\"", run.DumpAfter(Page + "txt_fname"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void UpgradingTheStorageLetsItHoldMoreDogs()
    {
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_fmgr\nwait 10\nclick Global/Family/FamilyMgrUI/btn_upgrade\nwait 5\n"
            + "click Global/Family/FUpgradeUI/kind1/btn_up\nwait 3\nclick " + Tip + "/BtnOk\nwait 10\nclick Global/Family/FUpgradeUI/btn_close\nwait 3\n"
            + "click " + Page + "btn_fstorage\nwait 10\ndump Global/Family/FStorageUI/txt_cnt", Leader);
        // One upgrade request is sent once BtnOk confirms.
        Assert.Single(run.Sent("familylist/10"));
        // storage level 1 holds one dog, level 2 two
        Assert.Contains("\"0/2\"", run.DumpAfter("Global/Family/FStorageUI/txt_cnt"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void FacilityThresholdsAreSavedAndADonationRaisesTheClubFunds()
    {
        const string Rows5 = "Global/Family/FDeviceMgrUI/listViewRoot/listView/";
        StringBuilder edit = new StringBuilder();
        // Types 15, 25, 35, 45 and 55 into the rows lv1 to lv5, from lv * 10 + 5.
        for (int lv = 1; lv <= 5; lv++) edit.Append("type " + Rows5 + "lv" + lv + "/yx_input " + (lv * 10 + 5) + "\n");
        // The first t_modifyOk opens the rows for editing and the second saves them; switching to
        // the shop tab and back to storage redraws the rows, which the dump then reads.
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_fsheshimgr\nwait 5\nclick Global/Family/FDeviceMgrUI/t_modifyOk\n"
            + edit + "click Global/Family/FDeviceMgrUI/t_modifyOk\nwait 5\nclick Global/Family/FDeviceMgrUI/t_tabShop\nclick Global/Family/FDeviceMgrUI/t_tabStorage\ndump " + Rows5 + "lv2/txt_juanxian\nclick Global/Family/FDeviceMgrUI/btn_close\nwait 3\n"
            + "click " + Page + "btn_fjuanxian\nwait 3\ntype Global/Family/FJuanXianUI/yx_input 50\nclick Global/Family/FJuanXianUI/btn_ok\nclick " + Tip + "/BtnOk\nwait 5\n"
            + "dump Global/Family/FJuanXianUI/txt_selfJuanXian\nclick Global/Family/FJuanXianUI/btn_close\nwait 3\ndump " + Page + "txt_fmoney", Leader);
        // The five values go out in row order, joined by '|'.
        Assert.Equal("15|25|35|45|55", (string)run.Sent("familylist/13").Single()["store_vals"]);
        Assert.Contains("\"25\"", run.DumpAfter(Rows5 + "lv2/txt_juanxian"));
        JObject gift = run.Sent("familylist/8").Single();
        // The gift is sent only after the tip's BtnOk, with the amount typed and the club's id.
        Assert.Equal(50, (int)gift["money"]);
        Assert.Equal(1, (int)gift["id"]);
        // 20 given before, 50 now
        Assert.Contains("\"" + LocalLang.FAMILY_SELF_JUANXIAN + "70\"", run.DumpAfter("Global/Family/FJuanXianUI/txt_selfJuanXian"));
        // 1550 is the club funds after the 50 is added.
        Assert.Contains("\"1550\"", run.DumpAfter(Page + "txt_fmoney"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheClubShopSellsAnItemAndWateringGrowsTheTree()
    {
        const string Slot = "Global/Family/FMainPageUI/tfShop/tfShopItemsParent/FShopItem(Clone)";
        const string Tree = "Global/Family/FamilyTreeUI";
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_fshop\nwait 3\ndump " + Slot + "\nclick " + Slot + "\n"
            + "click " + Tip + "/BtnOk\nwait 5\ndump " + Slot + "/spSaleOut\ndump Global/UserUi\nclick " + Page + "btn_fchenghao\nwait 3\ndump " + Tree + "/lbProgress\n"
            + "click " + Tree + "/objBottom/waterArea/btnWater\nwait 5\ndump " + Tree, Player(40, 1, 100, 6000, 500, bound: 5));
        string slot = run.DumpAfter(Slot);
        // The sold-out mark is hidden before the purchase.
        Assert.Contains("spSaleOut (off)", slot);
        JObject buy = run.Sent("familylist/19").Single();
        Assert.Equal(1, (int)buy["id"]);
        // Either of the two items is accepted as the slot's stock.
        Assert.Contains((string)buy["item_id"], new[] { "30600101", "40800001" });
        // After the purchase the sold-out mark shows.
        Assert.DoesNotContain("(off)", run.DumpAfter(Slot + "/spSaleOut"));
        // the 5 bound bones are spent first, and the user bar shows them gone
        Assert.Contains("GUIText \"0\"", run.DumpAfter("Global/UserUi"));
        // The tree stands at 22.2% before the watering and at 22.4% after it.
        Assert.Contains("\"22.2%\"", run.DumpAfter(Tree + "/lbProgress"));
        Assert.Equal(1, (int)run.Sent("familylist/17").Single()["id"]);
        string tree = run.DumpAfter(Tree);
        Assert.Contains("lbProgress \"22.4%\"", tree);
        Assert.Contains("\"" + string.Format(LocalLang.TODAY_REMAIN_WATER_TIME, 2, 3) + "\"", tree);
        Assert.Contains("lbPower \"96/120\"", tree);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // ---- the rules the jobs rest on ----

    [Fact]
    public void JoiningNeedsLevelTwentyAndShowsTheServersRefusal()
    {
        string join = GameRun.Login + ToClubs + "click " + Home + "t_join\nwait 10\ndump " + Tip + "/Content";
        // The default player is below level 20, so the application never goes out.
        GameRun low = GameRun.Play(join);
        Assert.Empty(low.Sent("familypeople/2"));
        Assert.Contains("\"" + string.Format(LocalLang.FAMILY_APPLY_LVL, 20) + "\"", low.DumpAfter(Tip + "/Content"));
        // At level 20 the request goes out, and a reply with rm "1" ends in the failure tip.
        GameRun refused = GameRun.Play(join, Player(20, more: "{\"familypeople/2\": {\"rm\": \"1\"}}"));
        Assert.Single(refused.Sent("familypeople/2"));
        Assert.Contains("\"" + LocalLang.FAMILY_APPLY_FAILED + "\"", refused.DumpAfter(Tip + "/Content"));
    }

    [Fact]
    public void CreatingNeedsLevelCoinsAndBonesAndATakenNameIsRefused()
    {
        string create = GameRun.Login + ToClubs + "click " + Home + "t_create\nwait 2\ntype Global/CreateFamily/CreateFamilyUI/yx_inputName Club\n"
            + "click Global/CreateFamily/CreateFamilyUI/t_createButton\nwait 10\ndump " + Tip + "/Content\ndump Global/CreateFamily/CreateFamilyUI";
        // Each case falls short of one rule while meeting the others: level 34 against 35, 4999
        // coins against 5000, then too few bones.
        foreach (var c in new[] {
            new { ovr = Player(34, coins: 6000, bones: 500), msg = string.Format(LocalLang.FAMILY_APPLY_LVL, 35) },
            new { ovr = Player(35, coins: 4999, bones: 500), msg = LocalLang.FAMILY_CREATE_MONEY_LIMIT },
            // 89 bones and 10 bound ones
            new { ovr = Player(35, coins: 5000, bones: 89), msg = LocalLang.FAMILY_CREATE_BONE_LIMIT } })
        {
            GameRun run = GameRun.Play(create, c.ovr);
            Assert.Empty(run.Sent("familylist/2"));
            Assert.Contains("\"" + c.msg + "\"", run.DumpAfter(Tip + "/Content"));
        }
        // With rm "1" and ret_type "2" the server reports the name taken.
        GameRun taken = GameRun.Play(create, Player(35, coins: 5000, bones: 100, more: "{\"familylist/2\": {\"rm\": \"1\", \"ret_type\": \"2\"}}"));
        Assert.Single(taken.Sent("familylist/2"));
        Assert.Contains("\"" + LocalLang.FAMILY_NAME_EXITS + "\"", taken.DumpAfter(Tip + "/Content"));
        // The create window stays open after the refusal.
        Assert.StartsWith("CreateFamilyUI\n", taken.DumpAfter("Global/CreateFamily/CreateFamilyUI"));
        // No club chat is loaded, so the club was not entered.
        Assert.Empty(taken.Sent("familymsg"));
    }

    [Fact]
    public void AMemberWithoutTheRightCannotRemoveOthers()
    {
        const string Mgr = "Global/Family/FMembermgrUI/";
        // The player is a member with post 105, which lacks the right to remove others.
        string self = "{\"familypeople/1\": {\"familyPeopleData\": {\"id\": 1, \"contribution\": 5, \"level\": 22, \"user_id\": \"$t_user_id\", \"post\": 105, \"nikename\": \"" + B64("Tom") + "\"}}}";
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_fmembermgr\nwait 10\nclick " + Mgr + "list/row1\nclick " + Mgr + "btn_fire\nwait 3\n"
            + "dump " + Tip + "/Content\ndump " + Mgr + "list", Player(22, 1, 105, more: self));
        Assert.Empty(run.Sent("familypeople/6"));
        Assert.Contains("\"" + LocalLang.FAMILY_NO_AUTHORY + "\"", run.DumpAfter(Tip + "/Content"));
        // The member the player tried to remove is still listed.
        Assert.Contains("Bob  Lv22", run.DumpAfter(Mgr + "list"));
    }

    [Fact]
    public void DonationsOfNothingOrOfMoreBonesThanThePlayerHasAreRefused()
    {
        const string Give = "Global/Family/FJuanXianUI/";
        // 0 is refused outright, and 511 is one more than the 500 own and 10 bound bones together.
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_fjuanxian\nwait 3\ntype " + Give + "yx_input 0\nclick " + Give + "btn_ok\n"
            + "dump " + Tip + "/Content\ntype " + Give + "yx_input 511\nclick " + Give + "btn_ok\ndump " + Tip + "/Content", Player(40, 1, 100, bones: 500));
        Assert.Contains("\"" + LocalLang.FAMILY_JUANXIAN_ZERO + "\"", run.DumpAfter(Tip + "/Content"));
        // 500 bones and 10 bound ones
        Assert.Contains("\"" + LocalLang.TreeConst.BONE_NOT_ENOUGH + "\"", Output(run, "dump " + Tip + "/Content", 1));
        Assert.Empty(run.Sent("familylist/8"));
    }

    [Fact]
    public void TheTreeTakesOneWateringInHalfAnHour()
    {
        const string Water = "click Global/Family/FamilyTreeUI/objBottom/waterArea/btnWater\nwait 5\n";
        // The second watering comes minutes after the first, inside the half hour.
        GameRun run = GameRun.Play(GameRun.Login + EnterClub + "click " + Page + "btn_fchenghao\nwait 3\n" + Water + Water + "dump " + Tip + "/Content", Leader);
        // Only the first watering is sent.
        Assert.Single(run.Sent("familylist/17"));
        // Formatting with an empty argument leaves the hint's text up to the time, and leaving off
        // the closing quote lets any time follow.
        Assert.Contains("\"" + string.Format(LocalLang.NEXT_WATER_HINT, ""), run.DumpAfter(Tip + "/Content"));
    }

    // the text printed after the n-th (from 0) of the same command
    static string Output(GameRun run, string command, int n)
    {
        string[] outs = run.After(command);
        // Fails, naming the command, when it printed fewer than n + 1 times.
        Assert.True(outs.Length > n, "no " + command);
        return outs[n];
    }
}
