/*
 * Each test drives the game through GameRun.Play with a script of click, wait, type and dump
 * commands plus canned server replies, then reads back the dumped UI trees and the requests the
 * game sent. The paint tests open the bag's paint page, pick a piece of furniture or a paint, and
 * check the "b/3" save. The market tests open the market and check the "market/1", "market/2" and
 * "market/3" requests against the listing rows. Script constants are concatenated after
 * GameRun.Login, so every scenario starts from a logged-in game.
 */
using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 10: decorating and painting the house, and the market.</summary>
public class PaintTests
{
    /// <summary>
    /// The trailing wait leaves time for the market to ask for its listings and get the reply
    /// before the next command runs.
    /// </summary>
    const string OpenMarket = "click Global/UserUi/picMarket\nwait 10\n";
    /// <summary>
    /// Tests append "/_item_N" to this path to reach row N of the current page, counting from zero.
    /// </summary>
    const string Rows = "Global/MarketUI/m_listViewChild";

    // A market reply of n item listings, uuid 1..n, the item "Crystal" at 10 bones more each.
    static string Listings(int n)
    {
        JArray a = new JArray();
        // Each listing's data_json is itself a JSON string, hence the doubled escaping; k becomes
        // uuid, idx and a tenth of the price, so listing 3 has uuid 3, idx "3" and price 30.
        for (int k = 1; k <= n; k++)
            a.Add(JObject.Parse("{\"uuid\": " + k + ", \"obj_type\": 1, \"data_json\": \"{\\\"i\\\":\\\"40a50003\\\",\\\"idx\\\":\\\"" + k + "\\\",\\\"n\\\":1}\","
                + " \"price\": " + (10 * k) + ", \"price_is_gold\": 0, \"seller_id\": \"100002\", \"seller_name\": \"jerry\"}"));
        // Replies are keyed by message name, so the list goes under "market/1", the key of the
        // market's ask.
        return new JObject { ["market/1"] = new JObject { ["market_data"] = a } }.ToString();
    }

    // The right menu's paint entry opens the bag's furniture and paint.
    const string OpenPaintBag = "click Global/RMenuUi/picBoxC\nwait 30\nclick Global/RMenuUi/2\nwait 10\n";
    /// <summary>
    /// The paint tests expect the "b/3" save to have been sent once this close has run.
    /// </summary>
    const string CloseBag = "click Global/CatShopUI/btnClose\nwait 5\n";

    [Fact]
    public void ChosenFurnitureIsPlacedAndTheDirectionKeysMoveItThenClosingSavesThePlace()
    {
        // The bag entry has no "p", so the piece has no place yet and gets one when chosen.
        GameRun run = GameRun.Play(GameRun.Login + OpenPaintBag + "click Global/CatShopUI/t_goodsLVParent/40430002_5\nwait 5\n"
            + "click Global/NPaintUI/right\nclick Global/NPaintUI/right\nclick Global/NPaintUI/down\ndump Global/paintTier\n" + CloseBag,
            GameRun.Bag("[{\"i\": \"40430002\", \"idx\": \"5\", \"n\": 1}]"));
        // A placed piece is dumped as its bag key "i_idx" followed by its item id in brackets.
        Assert.Contains("  40430002_5 [40430002]", run.DumpAfter("Global/paintTier"));
        // placed at the first free place (0, 0), two steps right, one step back
        JObject save = run.Sent("b/3").Single();
        Assert.Equal(new[] { "40430002_5" }, save["ii"].Select(t => (string)t));
        // Worked trace: the start (0, 0), two rights give x 2, one down gives y 1, which forms
        // "2_1_1" with the unchanged last part.
        Assert.Equal(new[] { "2_1_1" }, save["ip"].Select(t => (string)t));
        Assert.Equal(new[] { "1" }, save["kf"].Select(t => (string)t));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    /// <summary>
    /// The bag entry already carries "p" 9_0_1 and "fi" 1, so the piece starts in the room at (9,
    /// 0).
    /// </summary>
    [Fact]
    public void FurnitureSkipsTheDoorAndIsNotMovedPastTheWall()
    {
        // a chair two wide at (9, 0): one step right would cover the door's columns 11 and 12
        GameRun run = GameRun.Play(GameRun.Login + OpenPaintBag + "click Global/CatShopUI/t_goodsLVParent/40430002_5\nwait 5\n"
            + "click Global/NPaintUI/right\nclick Global/NPaintUI/up\n" + CloseBag,
            GameRun.Bag("[{\"i\": \"40430002\", \"idx\": \"5\", \"n\": 1, \"p\": \"9_0_1\", \"fi\": 1}]"));
        // From 9, the next free spot right of the door columns is 13, so one right step lands
        // there; the up step leaves y at 0, giving "13_0_1".
        Assert.Equal(new[] { "13_0_1" }, run.Sent("b/3").Single()["ip"].Select(t => (string)t));
    }

    [Fact]
    public void APaintOfTheBagPaintsTheWallOfTheFloor()
    {
        // The wall is dumped before and after the paint is clicked, so DumpAfter reads the earlier
        // dump and LastDump the later one.
        GameRun run = GameRun.Play(GameRun.Login + OpenPaintBag + "dump Global/House/m_firstWall\n"
            + "click Global/CatShopUI/t_goodsLVParent/40800002_7\nwait 5\ndump Global/House/m_firstWall\ndump Global/House/m_firstFloor\n" + CloseBag,
            GameRun.Bag("[{\"i\": \"40800002\", \"idx\": \"7\", \"n\": 1}]"));
        // Before the click, the wall does not carry the paint's item id.
        Assert.DoesNotContain("40800002", run.DumpAfter("Global/House/m_firstWall"));
        Assert.Contains("m_firstWall [40800002]", run.LastDump("Global/House/m_firstWall"));
        // A wall paint must leave the floor as it was.
        Assert.DoesNotContain("40800002", run.DumpAfter("Global/House/m_firstFloor"));
        JObject save = run.Sent("b/3").Single();
        // The paint is saved under its bag key "40800002_7"; no place is checked for it.
        Assert.Equal(new[] { "40800002_7" }, save["ii"].Select(t => (string)t));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void MarketShowsTheListingsOfTheReplySixToAPage()
    {
        // Listings(8) gives eight rows; at six to a page, page one shows _item_0 to _item_5 and
        // "1/2", and the right button shows the last two rows and "2/2".
        GameRun run = GameRun.Play(GameRun.Login + OpenMarket + "dump " + Rows + "\ndump Global/MarketUI/m_txtPage\n"
            + "click Global/MarketUI/m_btnRight\nwait 2\ndump " + Rows + "\ndump Global/MarketUI/m_txtPage", Listings(8));
        JObject ask = run.Sent("market/1").Single();
        Assert.Equal("1", (string)ask["market_type"]);
        // The first ask uses market_type "1" and uuid "0".
        Assert.Equal("0", (string)ask["uuid"]);
        string first = run.DumpAfter(Rows);
        Assert.Contains("_item_5", first);
        Assert.DoesNotContain("_item_6", first);
        Assert.Contains("name \"Crystal\"", first);
        // Listing 1 costs 10; price_is_gold 0 is shown in bones.
        Assert.Contains("price \"10 Bones\"", first);
        Assert.Contains("seller \"jerry\"", first);
        Assert.Contains("\"1/2\"", run.DumpAfter("Global/MarketUI/m_txtPage"));
        // the second page: listings 7 and 8
        string second = run.LastDump(Rows);
        Assert.Contains("price \"70 Bones\"", second);
        Assert.Contains("price \"80 Bones\"", second);
        // The second page numbers its rows from zero again, so only _item_0 and _item_1 are
        // expected there.
        Assert.DoesNotContain("_item_2", second);
        Assert.Contains("\"2/2\"", run.LastDump("Global/MarketUI/m_txtPage"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void MarketPetTabAsksForPetsAndShowsThePetOfTheListing()
    {
        // Here data_json is a JSON object rather than a string, and price_is_gold 1 is expected to
        // show as coins.
        string pets = "{\"market/1\": {\"market_data\": [{\"uuid\": 5, \"obj_type\": 2, \"price\": 300, \"price_is_gold\": 1, \"seller_id\": \"100003\","
            + " \"seller_name\": \"amy\", \"data_json\": {\"ui\": \"100003\", \"di\": 2, \"name\": \"UmV4\", \"t\": 1, \"lv\": 3}}]}}";
        GameRun run = GameRun.Play(GameRun.Login + OpenMarket + "click Global/MarketUI/tab1\nwait 5\ndump " + Rows, pets);
        // Opening the market asks for type "1"; switching to tab1 asks again for type "2", in that
        // order.
        Assert.Equal(new[] { "1", "2" }, run.Sent("market/1").Select(r => (string)r["market_type"]));
        string rows = run.DumpAfter(Rows);
        Assert.Contains("name \"Rex\"", rows);
        Assert.Contains("price \"300 Coins\"", rows);
        Assert.Contains("seller \"amy\"", rows);
    }

    [Fact]
    public void BuyingAListingSendsItsPriceAndTakesItOffWithTheNewMoney()
    {
        // No replies are passed, so GameRun's default replies supply the listing, with uuid 1 and
        // price 120 paid in gold; the money goes from 1000 to 1000 − 120 = 880.
        GameRun run = GameRun.Play(GameRun.Login + OpenMarket + "click " + Rows + "/_item_0/btnAct\nwait 5\ndump " + Rows + "\ndump Global/MarketUI/m_txtUserGold");
        JObject buy = run.Sent("market/2").Single();
        Assert.Equal("1", (string)buy["uuid"]);
        Assert.Equal("120", (string)buy["price"]);
        Assert.Equal("1", (string)buy["price_is_gold"]);
        // The bought row must leave the list.
        Assert.DoesNotContain("Hopping doll", run.DumpAfter(Rows));
        Assert.Contains("\"880\"", run.DumpAfter("Global/MarketUI/m_txtUserGold"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void BuyingWithTooLittleMoneyKeepsTheListingAndSaysSo()
    {
        // The "market/2" reply carries rm "1" and ret_type "0_1"; the row must stay, the money
        // must stay at 1000, and the notice must show the not-enough text.
        GameRun run = GameRun.Play(GameRun.Login + OpenMarket + "click " + Rows + "/_item_0/btnAct\nwait 5\ndump " + Rows + "\ndump Global/MarketUI/m_txtUserGold\ndump Global/NoticeUi",
            "{\"market/2\": {\"rm\": \"1\", \"ret_type\": \"0_1\"}}");
        Assert.Single(run.Sent("market/2"));
        Assert.Contains("Hopping doll", run.DumpAfter(Rows));
        Assert.Contains("\"1000\"", run.DumpAfter("Global/MarketUI/m_txtUserGold"));
        Assert.Contains(LocalLang.CommConst.NOT_ENOUGH, run.DumpAfter("Global/NoticeUi"));
    }

    [Fact]
    public void ListingAnItemOfTheBagSendsItAtTheTypedPrice()
    {
        // Opens the listing panel, dumps its candidates, picks the first, types a price of 250 and
        // confirms.
        string put = "click Global/MarketUI/m_btnAdd\nclick Global/MarketUI/m_btnAddObj\nwait 2\n"
            + "dump Global/MarketUI/MarketAuctionUI/list\nclick Global/MarketUI/MarketAuctionUI/list/cand_0\n"
            + "type Global/MarketUI/MarketAuctionUI/price 250\nclick Global/MarketUI/MarketAuctionUI/btnOk\nwait 5\n";
        // The bag holds two items, and only the first is expected among the candidates.
        GameRun run = GameRun.Play(GameRun.Login + OpenMarket + put, GameRun.Bag("[{\"i\": \"40a50003\", \"idx\": \"2\", \"n\": 1}, {\"i\": \"30200001\", \"idx\": \"3\", \"n\": 4}]"));
        // only what the market takes is offered
        string cands = run.DumpAfter("Global/MarketUI/MarketAuctionUI/list");
        Assert.Contains("\"Crystal\"", cands);
        Assert.DoesNotContain("Cat food", cands);
        JObject add = run.Sent("market/3").Single();
        Assert.Equal("1", (string)add["obj_type"]);
        Assert.Equal("250", (string)add["price"]);
        Assert.Equal("1", (string)add["price_is_gold"]);
        // The request's data_json is a JSON string, parsed again to read the chosen item's id and
        // idx.
        JObject data = JObject.Parse((string)add["data_json"]);
        Assert.Equal("40a50003", (string)data["i"]);
        Assert.Equal("2", (string)data["idx"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void NothingIsListedWithoutAChoiceOrWithoutAPrice()
    {
        // The panel is confirmed first with nothing chosen, then with a candidate but a price of
        // 0; neither confirm may send "market/3".
        string open = "click Global/MarketUI/m_btnAdd\nclick Global/MarketUI/m_btnAddObj\nwait 2\n";
        GameRun run = GameRun.Play(GameRun.Login + OpenMarket + open + "click Global/MarketUI/MarketAuctionUI/btnOk\nwait 2\n"
            + "click Global/MarketUI/MarketAuctionUI/list/cand_0\ntype Global/MarketUI/MarketAuctionUI/price 0\nclick Global/MarketUI/MarketAuctionUI/btnOk\nwait 2",
            GameRun.Bag("[{\"i\": \"40a50003\", \"idx\": \"2\", \"n\": 1}]"));
        Assert.Empty(run.Sent("market/3"));
    }
}
