/*
 * Scripts the shop, bag, storage, top-up and coin-tree runs through GameRun.Play and checks dumps
 * and sent requests. Replies are built from GameRun.Ud or GameRun.Bag by changing one field of the
 * default login data. Tests that must set something inside the game before it starts use
 * InProcessGame, which loads the game into a collectible AssemblyLoadContext, runs a caller's
 * setup against its statics, then calls Program.Main with Console.Out redirected to capture the
 * output. The console lock makes those runs one at a time, since Console.Out belongs to the whole
 * process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 3: the shop, the bag, storage, top-up, settlement.</summary>
public class ShopTests
{
    // The toolbar's box opens the shop on the food page's bag tab.
    private const string OpenShop = GameRun.Login + "click Global/RMenuUi/picBoxC\nwait 20\n";
    /// <summary>
    /// Prefix of every shop UI path used below.
    /// </summary>
    private const string Shop = "Global/CatShopUI/";

    /// <summary>
    /// Turns "id_idx" strings into bag entries with n 1; a string without "_" throws on
    /// Split(...)[1].
    /// </summary>
    private static JArray Bag(params string[] items)
    {
        return new JArray(items.Select(i => new JObject { ["i"] = i.Split('_')[0], ["idx"] = i.Split('_')[1], ["n"] = 1 }));
    }

    [Fact]
    public void ShopTabListsItsItemsAndBuyingOneSpendsMoneyAndFillsTheBag()
    {
        // Opens the shop tab on type2, dumps its goods, buys 30300001 through the confirm box,
        // then checks money and the bag tab.
        GameRun run = GameRun.Play(OpenShop + "click " + Shop + "tfShop\nclick " + Shop + "t_typesLVParent/type2\n" +
            "dump " + Shop + "t_goodsLVParent\nclick " + Shop + "t_goodsLVParent/30300001\nclick " + Shop + "detail/btnBuy\n" +
            "click Global/MsgConfirmUI/Panel/BtnOk\nwait 5\ndump Global/UserUi\nclick " + Shop + "tfBag\n" +
            "dump " + Shop + "t_goodsLVParent/30300001_1");
        string tab = run.DumpAfter(Shop + "t_goodsLVParent");
        Assert.Contains("  30300001\n", tab);
        // The item costs 15, so the shown money is expected to go from 1000 to 985.
        Assert.Contains("txt_money \"15\"", tab);
        Assert.Contains("goods1 (off)", tab);
        JObject buy = run.Sent("s").Single();
        Assert.Equal("30300001", (string)buy["i"]);
        // The buy request carries the money held before buying, 1000.
        Assert.Equal(1000, (int)buy["gm"]);
        Assert.Contains("\"985\"", run.DumpAfter("Global/UserUi"));
        Assert.Contains("itemNum \"1\"", run.DumpAfter(Shop + "t_goodsLVParent/30300001_1"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AWebQQBundleHoldingAnItemOffSaleIsTakenWithTheServersMoney()
    {
        // With the platform argument, the buy reply holds two bag entries and md.gm 970; the shown
        // money must be the reply's 970, not the local 1000 − 15 = 985.
        GameRun run = GameRun.Play(OpenShop + "click " + Shop + "tfShop\nclick " + Shop + "t_typesLVParent/type2\n" +
            "click " + Shop + "t_goodsLVParent/30300001\nclick " + Shop + "detail/btnBuy\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 5\ndump Global/UserUi",
            "{\"s\": {\"bd\": [{\"i\": \"30300001\", \"idx\": \"1\"}, {\"i\": \"70100101\", \"idx\": \"2\"}], \"md\": {\"rmb\": 50, \"gm\": 970}}}",
            null, "--plat", "WEB_QQ");
        Assert.Contains("\"970\"", run.DumpAfter("Global/UserUi"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TooLittleMoneyShowsTheGamesMessageInsteadOfTheBuyButton()
    {
        // A gold money of 10 is below the price of 15, so the detail shows payTip, greys out
        // btnBuy, and no "s" request is sent.
        GameRun run = GameRun.Play(OpenShop + "click " + Shop + "tfShop\nclick " + Shop + "t_typesLVParent/type2\n" +
            "click " + Shop + "t_goodsLVParent/30300001\ndump " + Shop + "detail", GameRun.Ud(ud => ud["md"]["gm"] = 10));
        string detail = run.DumpAfter(Shop + "detail");
        Assert.Contains("detailConTxt \"" + LocalLang.ConfirmUi.payTip + "\"", detail);
        Assert.Contains("btnBuy (off)", detail);
        Assert.Empty(run.Sent("s"));
    }

    [Fact]
    public void BagListsItemsByTypeOnPagesAndUsingOnePutsItInTheRoom()
    {
        // Twenty copies of one item plus two others; the twentieth slot (goods19) holds the
        // next-page label instead of an item.
        string[] items = Enumerable.Range(1, 20).Select(n => "30300001_" + n).Concat(new[] { "30200001_1", "70300101_1" }).ToArray();
        GameRun run = GameRun.Play(OpenShop + "dump " + Shop + "t_goodsLVParent/goods19\nclick " + Shop + "t_typesLVParent/type1\n" +
            "dump " + Shop + "t_goodsLVParent\nclick " + Shop + "t_goodsLVParent/30200001_1\ndump Global/itemTier",
            GameRun.Ud(ud => ud["bd"] = Bag(items)));
        Assert.Contains("txt_page \"" + LocalLang.NEXT_PAGE + "\"", run.DumpAfter(Shop + "t_goodsLVParent/goods19"));
        string tab = run.DumpAfter(Shop + "t_goodsLVParent");
        // The type1 tab lists only 30200001_1; neither the other copies nor 70300101 appear.
        Assert.Contains("  30200001_1\n", tab);
        Assert.DoesNotContain("30300001_2\n", tab);
        Assert.DoesNotContain("70300101", tab);
        // Using the item from the bag puts it into itemTier under its bag key.
        Assert.Contains("30200001_1 [30200001]", run.DumpAfter("Global/itemTier"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheYardBagShowsAFlowersDetailsWithNothingToBuy()
    {
        string garden = "Global/House/yard/Garden/";
        // Enters the yard, opens a land cell's farm and its bag; the two flowers are clicked in
        // turn so the detail is dumped once for each.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/FixUi/yardTt\nwait 60\nclick " + garden + "landCell1\nwait 2\n" +
            "click " + garden + "enterFarm\nwait 2\nclick Global/FixUi/picAct6\nwait 10\nclick " + Shop + "t_goodsLVParent/4f00100b_7\n" +
            "dump " + Shop + "detail\nclick " + Shop + "t_goodsLVParent/4f00100c_8\ndump " + Shop + "detail", GameRun.Ud(ud => ud["bd"] = Bag("4f00100b_7", "4f00100c_8")));
        string detail = run.DumpAfter(Shop + "detail");
        Assert.Contains("detailNameTxt \"Rose\"", detail);
        Assert.Contains("btnBuy (off)", detail);
        Assert.Contains("btnGetBone (off)", detail);
        Assert.Contains("detailNameTxt \"Tulip\"", run.LastDump(Shop + "detail"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    private const string OpenStorage = GameRun.Login + "click Global/UserUi/picGetBaby\nwait 10\n";

    [Fact]
    public void StorageMovesPetsBetweenTheHomeAndTheStorage()
    {
        // Pet 100001_2 is moved up from the store list and 100001_1 is moved into it, then btnOk
        // confirms.
        GameRun run = GameRun.Play(OpenStorage + "click Global/StorageUI/storeList/100001_2\nclick Global/StorageUI/storeList/100001_2/upOrDown\n" +
            "click Global/StorageUI/floorList/100001_1\nclick Global/StorageUI/floorList/100001_1/storeDog\n" +
            "dump Global/StorageUI/storeList\nclick Global/StorageUI/btnOk\nwait 5");
        // The "d/20" request carries store 100.
        Assert.Equal(100, (int)run.Sent("d/20").Single()["store"]);
        Assert.StartsWith("storeList\n  100001_1\n    dogName \"Kitty\"", run.DumpAfter("Global/StorageUI/storeList"));
        // The "d/19" layout is a JSON string; after the swap, "1" maps to "2" and "100" to "1",
        // the reverse of the refused case below.
        JObject layout = JObject.Parse((string)run.Sent("d/19").Single()["store"]);
        Assert.Equal("2", (string)layout["1"]);
        Assert.Equal("1", (string)layout["100"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AFullStorageRefusesAnotherPet()
    {
        // With store_lvl 1 the storage has no room, so the move is refused, the tip shows
        // NO_STORAGE_CAPACITY, and the layout stays "1"→"1", "100"→"2".
        GameRun run = GameRun.Play(OpenStorage + "click Global/StorageUI/floorList/100001_1\nclick Global/StorageUI/floorList/100001_1/storeDog\n" +
            "dump Global/TipDlg/Panel/Content\nclick Global/StorageUI/btnOk\nwait 5", GameRun.Ud(ud => ud["upda"]["store_lvl"] = 1));
        Assert.Contains(LocalLang.NO_STORAGE_CAPACITY, run.DumpAfter("Global/TipDlg/Panel/Content"));
        JObject layout = JObject.Parse((string)run.Sent("d/19").Single()["store"]);
        Assert.Equal("1", (string)layout["1"]);
        Assert.Equal("2", (string)layout["100"]);
    }

    // Too few bones for the energy drink: the detail offers bones, and the bone page sells them.
    private const string BuyBones = OpenShop + "click " + Shop + "tfShop\nclick " + Shop + "t_typesLVParent/type4\n" +
        "click " + Shop + "t_goodsLVParent/30500001\nclick " + Shop + "detail/btnGetBone\nwait 5\n" +
        "click " + Shop + "t_goodsLVParent/60100001\nclick " + Shop + "detail/btnBuy\nwait 5\n";

    /// <summary>
    /// One bone (rmb 1, bind_rmb 0) is too few for the energy drink, so BuyBones reaches the bone
    /// page.
    /// </summary>
    private static string FewBones()
    {
        return GameRun.Ud(ud => { ud["md"]["rmb"] = 1; ud["md"]["bind_rmb"] = 0; });
    }

    [Theory]
    [InlineData(null)]
    [InlineData("vivo")]
    [InlineData("amazon")]
    public void ATopUpGoesToTheStoreWhichAnswersUnpaidAndTheGameSaysSo(string channel)
    {
        // The default "l/1" login reply is copied in and its pay handshake flag set, so the top-up
        // goes to the device purchase.
        JObject replies = JObject.Parse(FewBones());
        replies["l/1"] = GameRun.Replies()["l/1"];
        replies["l/1"][ProtocolConstants.HandShakeData.AMAZON_PAY] = ProtocolConstants.HandShakeData.AMAZON_PAY_YES;
        // A null channel passes no extra arguments; otherwise the game runs as ANDROID with that
        // channel.
        GameRun run = GameRun.Play(BuyBones + "dump Global/TipDlg/Panel/Content", replies.ToString(), null,
            channel == null ? null : new[] { "--plat", "ANDROID", "--channel", channel });
        // The device's buy line shows the purchase reached the device, yet neither "am" nor "s" is
        // sent for an unpaid answer.
        Assert.Contains("[device] buy 60100001", run.Output);
        Assert.Contains(LocalLang.BUY_NOT_PAID, run.DumpAfter("Global/TipDlg/Panel/Content"));
        Assert.Empty(run.Sent("am"));
        Assert.Empty(run.Sent("s"));
    }

    [Fact]
    public void APaidTopUpIsConfirmedWithTheServerAndTheBonesShow()
    {
        JObject replies = JObject.Parse(FewBones());
        replies["am/2"] = JObject.Parse("{\"md\": {\"rmb\": 61}, \"gm\": \"1000\"}");
        // The before action marks the device's purchase as paid inside the game's own context
        // before Main starts; the "am/2" reply with rmb 61 must then be shown.
        InProcessGame run = InProcessGame.Play(BuyBones + "dump Global/UserUi", replies.ToString(), game => game.Call("PhoneDevice", "SetPaidForTest", true));
        Assert.Equal("60100001", (string)run.Sent("am/2").Single()["pm"]);
        Assert.Contains("\"61\"", run.DumpAfter("Global/UserUi"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheFreeBoneButtonOfAPhoneBuildFindsNoVideo()
    {
        // Sets the platform through Native's static i property before the run, since the MyPlat
        // enum exists only in the game's load context.
        InProcessGame run = InProcessGame.Play(OpenShop + "click " + Shop + "ttFreeBone\nwait 5", GameRun.Ud(ud => ud["cb_open"] = 1),
            game => game.Set("Native", "i", "myPlat", Enum.Parse(game.Type("MyPlat"), "IOS_CN")));
        // The button is expected to ask the ad library to cache and then show "Default", and to
        // send no "am".
        Assert.Equal(new[] { "cache:Default", "show:Default" }, (List<string>)run.Get("ChartboostSDK.Chartboost", "requests"));
        Assert.Empty(run.Sent("am"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // A coin tree in the room: its coin icon opens the runs; a run starts on the server.
    private static string CoinTree(string settleReply)
    {
        // Puts one coin tree in the room at 4_2_1 with idx 5; a non-null settleReply is added as
        // the "st/1" reply.
        JObject r = JObject.Parse(GameRun.Ud(ud => ud["bd"] = new JArray(new JObject { ["i"] = "40800001", ["idx"] = "5", ["n"] = 1, ["p"] = "4_2_1", ["fi"] = 1 })));
        if (settleReply != null) r["st/1"] = JObject.Parse(settleReply);
        return r.ToString();
    }
    /// <summary>
    /// Opens the tree's settle screen, starts the first run, and dumps the tree's icon.
    /// </summary>
    private const string StartRun = GameRun.Login + "click Global/paintTier/40800001_5/money\nwait 5\ndump Global/SettleUi\n" +
        "click Global/SettleUi/btnSettle0\nwait 5\ndump Global/paintTier/40800001_5\n";

    [Fact]
    public void ASettleReplyStartsTheRunAndTheIconCountsDown()
    {
        GameRun run = GameRun.Play(StartRun, CoinTree(null));
        // The first run's line is expected to read "Small  10'  +20" followed by the money text.
        Assert.Contains("txtSettle0 \"Small  10'  +20" + LocalLang.CommConst.STR_MONEY, run.DumpAfter("Global/SettleUi"));
        Assert.Contains("  Lv5\"", run.DumpAfter("Global/SettleUi"));
        JObject req = run.Sent("st/1").Single();
        Assert.Equal("40800001", (string)req["i"]);
        Assert.Equal("5", (string)req["idx"]);
        // The request names the tree by i and idx and asks for run st 1.
        Assert.Equal(1, (int)req["st"]);
        string icon = run.DumpAfter("Global/paintTier/40800001_5");
        // A started run switches the coin icon off and starts the find_coin2 countdown.
        Assert.Contains("money (off)", icon);
        Assert.Contains("find_coin2 [time_going]", icon);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AnAwardInABuyReplyShowsInTheAwardTipAndGoesToTheBag()
    {
        GameRun run = GameRun.Play(OpenShop + "dump Ui/AwardTip\nclick Global/RMenuUi/1\nwait 5\nclick " + Shop + "tfShop\nclick " + Shop + "t_typesLVParent/type0\n" +
            "click " + Shop + "t_goodsLVParent/10100101\nclick " + Shop + "detail/btnBuy\nclick Global/MsgConfirmUI/Panel/BtnOk\nwait 5\n" +
            "dump Ui/AwardTip/txt_content\nclick Ui/AwardTip/btnMid\ndump Ui/AwardTip\nclick Global/RMenuUi/0\nwait 5\n" +
            "dump " + Shop + "t_goodsLVParent",
            "{\"s\": {\"idx\": \"7\", \"aad\": [{\"t\": \"11\", \"lvl\": 1, \"i\": \"20100001\", \"idx\": \"7\"}]}}");
        Assert.Equal("10100101", (string)run.Sent("s").Single()["i"]);
        Assert.Matches("^txt_content \"[^\"]+\"", run.DumpAfter("Ui/AwardTip/txt_content"));
        Assert.StartsWith("AwardTip (off)", run.DumpAfter("Ui/AwardTip"));
        Assert.StartsWith("AwardTip (off)", run.LastDump("Ui/AwardTip"));
        Assert.Contains("20100001_7", run.DumpAfter(Shop + "t_goodsLVParent"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ASettleRefusedForMoneyOffersBonesAndTheIconStaysReady()
    {
        // rt "4" is the money refusal: a confirm box with message 10011 opens, and the icon keeps
        // its find_coin state.
        GameRun run = GameRun.Play(StartRun + "dump Global/MsgConfirmUI/Panel/Content", CoinTree("{\"rm\": \"1\", \"rt\": \"4\"}"));
        Assert.Contains(MsgManager.GetMsgContent("10011"), run.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
        Assert.Contains("money [find_coin]", run.DumpAfter("Global/paintTier/40800001_5"));
    }

    [Fact]
    public void ASettleRefusedForPowerOpensTheShopOnItsEnergyDrinks()
    {
        // rt "3" is the power refusal; confirming opens the shop where 30500001 is listed.
        GameRun run = GameRun.Play(StartRun + "click Global/MsgConfirmUI/Panel/BtnOk\nwait 20\ndump " + Shop + "t_goodsLVParent",
            CoinTree("{\"rm\": \"1\", \"rt\": \"3\"}"));
        Assert.Contains("  30500001\n", run.DumpAfter(Shop + "t_goodsLVParent"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheGiftPackButtonOfTheMyCardBuildTakesACodeAndTheOpenedPackGoesToTheBag()
    {
        // With ANDROID and this channel, the typed code is sent as "package/1" id; afterwards the
        // package button is switched off and the tip names what was opened.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/UserUi/picNewPackage\nwait 10\ntype Global/PackageUI/input GIFT2024\n" +
            "click Global/PackageUI/btnOK\nwait 10\ndump Global/UserUi/picNewPackage\ndump Global/TipDlg/Panel/Content", null, null, "--plat", "ANDROID", "--channel", "mycard");
        Assert.Equal("GIFT2024", (string)run.Sent("package/1").Single()["id"]);
        Assert.StartsWith("picNewPackage (off)", run.DumpAfter("Global/UserUi/picNewPackage"));
        Assert.Contains("Honey bone x1", run.DumpAfter("Global/TipDlg/Panel/Content"));
    }

    [Fact]
    public void ALoginWithARewardToTakeOpensTheRewardScreenAndTakingOneAppliesIt()
    {
        // A login reply with t_r 1 opens the reward screen; taking reward 1 sends "rwd/1" with r_i
        // 1, greys its button, and shows 1500 money.
        GameRun run = GameRun.Play(GameRun.Login + "click Global/RwdUI/btnRwd1\nwait 10\ndump Global/RwdUI\ndump Global/UserUi",
            "{\"l/1\": {\"ui\": \"100001\", \"cookie\": \"sid=100001\", \"t_r\": 1, \"l_d\": 3}}");
        Assert.Equal(1, (int)run.Sent("rwd/1").Single()["r_i"]);
        string screen = run.DumpAfter("Global/RwdUI");
        Assert.Contains("btnRwd1 (off)", screen);
        Assert.Contains("txtBtnRwd2 \"" + LocalLang.ACTIVITY.BTN_RECEIVE + "\"", screen);
        Assert.Contains("GUIText \"1500\"", run.DumpAfter("Global/UserUi"));
    }

    /// <summary>
    /// Runs the Start program inside the test process, in a load context of its own (so its own
    /// statics), which lets a test's own call reach the game's stand-ins (the phone's store) before
    /// it starts. Keeps what the game printed and what the server stand-in received.
    /// </summary>
    private sealed class InProcessGame : GameRun
    {
        /// <summary>
        /// Console.Out is process-wide, so runs that redirect it must not overlap.
        /// </summary>
        private static readonly object console = new object();
        /// <summary>
        /// Each run gets its own context, so the game's statics start fresh.
        /// </summary>
        private readonly AssemblyLoadContext context = new GameContext();

        /// <summary>
        /// Collectible context named "game"; it resolves each dependency by simple name from the
        /// test output folder.
        /// </summary>
        private sealed class GameContext : AssemblyLoadContext
        {
            public GameContext() : base("game", true) { }
            protected override Assembly Load(AssemblyName name)
            {
                string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
                // Returning null leaves resolution to the default context.
                return File.Exists(path) ? LoadFromAssemblyPath(path) : null;
            }
        }

        /// <summary>A type of the game's own load context, by its full name.</summary>
        public Type Type(string name)
        {
            // Looks in these assemblies in order and returns the first type found, or null if none
            // has it.
            foreach (string dll in new[] { "Game", "Device", "Chartboost", "UnityEngine", "NGUI" })
            {
                Type t = context.LoadFromAssemblyName(new AssemblyName(dll)).GetType(name);
                if (t != null) return t;
            }
            return null;
        }

        /// <summary>
        /// Only static members are reached: the invoke target is null.
        /// </summary>
        public void Call(string type, string method, params object[] args) { Type(type).GetMethod(method).Invoke(null, args); }
        public object Get(string type, string field) { return Type(type).GetField(field).GetValue(null); }
        public void Set(string type, string instance, string field, object value)
        {
            // Reads a static property holding an instance, then sets a field on that instance.
            object o = Type(type).GetProperty(instance).GetValue(null);
            o.GetType().GetField(field).SetValue(o, value);
        }

        public static InProcessGame Play(string script, string replies, Action<InProcessGame> before)
        {
            InProcessGame game = new InProcessGame();
            // Run is handed a function from the command-line args to the printed output;
            // before(game) runs first so its settings reach the fresh statics before Main.
            game.Run(script, replies, null, null, args =>
            {
                before(game);
                // Start.dll is loaded into the same context, so Main sees the same types as
                // Type().
                MethodInfo main = game.context.LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Start.dll")).GetType("Program").GetMethod("Main");
                StringWriter output = new StringWriter();
                lock (console)
                {
                    TextWriter was = Console.Out;
                    Console.SetOut(output);
                    // The finally restores the console even if Main throws, so later tests still
                    // print to the real console.
                    try { main.Invoke(null, new object[] { args }); }
                    finally { Console.SetOut(was); }
                }
                return output.ToString();
            });
            return game;
        }
    }
}
