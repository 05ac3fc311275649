using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>
/// Area 8 (games): the ball game, the frisbee and big-stomach mini-games, the battle bag and a
/// battle, each run from the start.
/// </summary>
public class GamesTests
{
    // ---- job 1: the ball game ----

    private const string BallBag = "[{\"i\":\"20100001\",\"idx\":\"1\",\"n\":5,\"p\":\"0_0_1\"}]";
    private const string Ball = "Global/itemTier/20100001_1";
    // the guide's ball task: two hits in a round
    private const string BallGuide = "{\"at/1\": {\"td\": [{\"i\":\"10007\",\"tt\":6,\"t\":2,\"v\":0,\"c\":0,\"r\":0}]}}";

    [Fact]
    public void ABallRoundStartedByADoubleTapCountsItsHitsToTheGuideTask()
    {
        GameRun run = GameRun.Play(GameRun.Login + "wait 70\npos " + Ball + "\ndump Global/GuideUI\n" +
            // a throw: the pet runs for the ball and stays under it; then a double tap starts the round
            "click " + Ball + "\nwait 35\npos " + Ball + "\npos Global/100001_1\nclick " + Ball + "\nclick " + Ball + "\nwait 2\ndump Global/GuideUI\ndump Global/NoticeUi\n" +
            // two hits, each coming back off the pet's head; after the second the ball flies to the
            // room's side and falls to the floor
            "wait 13\nclick " + Ball + "\nwait 30\nclick " + Ball + "\nwait 360",
            GameRun.Bag(BallBag, BallGuide));
        // the ball fell to the floor (its radius, 8, above it); thrown, the pet ran under it
        string[] ball = run.After("pos " + Ball);
        Assert.Contains(", 8.0, ", ball[0]);
        // a pet running under a flying ball may lag it by a step
        Assert.InRange(GameRun.FloorDistance(ball[1], run.After("pos Global/100001_1")[0]), 0f, 1f);
        Assert.Contains("des \"" + LocalLang.TaskConst.TASK_BALL_CLICK_DOUBLE + "\"", run.DumpAfter("Global/GuideUI"));
        Assert.Contains("des (off)", run.LastDump("Global/GuideUI"));
        Assert.Contains("\"" + LocalLang.TaskConst.TASK_BALL_TEACH + "\"", run.DumpAfter("Global/NoticeUi"));
        JObject task = run.Sent("at/2").Single(r => (string)r["i"] == "10007");
        Assert.Equal(2, (int)task["v"]);
        // the pet's joy grows by two a hit; the first hit does not use the ball up
        JObject pet = run.Sent("d/2").Single();
        Assert.Equal("20100001", (string)pet["use_item"]);
        Assert.Equal(1, (int)pet["num"]);
        Assert.Equal(74, (int)pet["j"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // ---- job 2: the frisbee toy, the frisbee and big-stomach games ----

    [Fact]
    public void ThePetCatchesAThrownFrisbeeAndBringsItBackForTheTask()
    {
        const string frisbee = "Global/itemTier/20200001_1";
        GameRun run = GameRun.Play(GameRun.Login + "wait 30\ndrag " + frisbee + " Global/100001_1\nwait 25\ndump Global/100001_1/MouthCube\nwait 60\ndump Global/itemTier",
            GameRun.Bag("[{\"i\":\"20200001\",\"idx\":\"1\",\"n\":5,\"p\":\"0_0_1\"}]", "{\"at/1\": {\"td\": [{\"i\":\"20003\",\"tt\":11,\"t\":1,\"v\":0,\"c\":0,\"r\":0}]}}"));
        // thrown from beside the pet (which stands where chance put it): caught in the flight, carried back in the mouth and let go: the catch task counts it
        Assert.Contains("20200001_1", run.DumpAfter("Global/100001_1/MouthCube"));
        Assert.Contains("20200001_1", run.DumpAfter("Global/itemTier"));
        Assert.Equal(1, (int)run.Sent("at/2").Single(r => (string)r["i"] == "20003")["v"]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // the games are yard items, placed there
    private const string GamesBag = "[{\"i\":\"0x41210001\",\"idx\":\"1\",\"n\":1,\"p\":\"1_1_2\"},{\"i\":\"0x41210002\",\"idx\":\"2\",\"n\":1,\"p\":\"3_1_2\"}]";
    private const string Yard = "click Global/FixUi/yardTt\nwait 30\n";

    [Fact]
    public void AFrisbeeRoundAsksTheStakeAndTheCatchWinsItsBones()
    {
        // the game is laid out in the yard from the bag's furniture, then opened
        GameRun run = GameRun.Play(GameRun.Login + Yard + "click Global/RMenuUi/picBoxC\nwait 30\nclick Global/RMenuUi/2\nwait 10\n" +
            "click Global/CatShopUI/t_goodsLVParent/0x41210001_1\nwait 5\nclick Global/CatShopUI/btnClose\nwait 5\n" +
            "click Global/paintTier/0x41210001_1\nwait 5\ndump Global/FresbeeGame\n" +
            "click Global/FresbeeGame/btnThrow\nwait 80\ndump Global/FresbeeGame/result\nclick Global/FixUi/yardTt\nwait 10\ndump Global/UserUi",
            GameRun.Bag("[{\"i\":\"0x41210001\",\"idx\":\"1\",\"n\":1}]"));
        Assert.Equal(new[] { "0_0_2" }, run.Sent("b/3").Single()["ip"].Select(t => (string)t));
        JObject stake = run.Sent("game/1").Single();
        Assert.Equal("3", (string)stake["game_type"]);
        Assert.Equal("0x41210001", (string)stake["i"]);
        Assert.Contains("bone \"" + LocalLang.CommConst.STR_BONE + " 5\"", run.DumpAfter("Global/FresbeeGame"));
        Assert.Equal("3", (string)run.Sent("game/2").Single()["game_type"]);
        Assert.Contains("\"" + LocalLang.CommConst.STR_BONE + " +5\"", run.DumpAfter("Global/FresbeeGame/result"));
        // back in the yard the toolbar shows the money the reply gave
        Assert.Contains("\"55\"", run.DumpAfter("Global/UserUi"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ABigStomachRoundSendsTheFeedsWhenTheTimeIsUp()
    {
        GameRun run = GameRun.Play(GameRun.Login + Yard + "click Global/paintTier/0x41210002_2\nwait 5\nclick Global/BigStomachGame/btnStart\n" +
            "click Global/BigStomachGame/btnFeed\nclick Global/BigStomachGame/btnFeed\nclick Global/BigStomachGame/btnFeed\n" +
            "dump Global/BigStomachGame/click\nwait 300\ndump Global/BigStomachGame",
            GameRun.Bag(GamesBag, "{\"game/2\": {\"result\": \"8\", \"bc_10\": 5}}"));
        Assert.Equal("4", (string)run.Sent("game/1").Single()["game_type"]);
        Assert.Contains("\"3\"", run.DumpAfter("Global/BigStomachGame/click"));
        JObject result = run.Sent("game/2").Single();
        Assert.Equal(3, (int)result[ProtocolConstants.GameAttr.CLICK_COUNT]);
        // a lost round wins nothing, and a new one may start
        string after = run.DumpAfter("Global/BigStomachGame");
        Assert.Contains("result \"" + LocalLang.CommConst.STR_BONE + " +0\"", after);
        Assert.Contains("btnFeed (off)", after);
        Assert.DoesNotContain("btnStart (off)", after);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void AFrisbeeRoundCannotBeLeftUntilThePetIsBack()
    {
        GameRun run = GameRun.Play(GameRun.Login + Yard + "click Global/paintTier/0x41210001_1\nwait 5\nclick Global/FresbeeGame/btnThrow\n" +
            "click Global/FixUi/yardTt\nwait 3\ndump Global/FresbeeGame/result\nwait 80\nclick Global/FixUi/yardTt\nwait 5\ndump Global/FresbeeGame",
            GameRun.Bag(GamesBag));
        Assert.Contains("result \"\"", run.DumpAfter("Global/FresbeeGame/result"));
        Assert.Contains("? no object at Global/FresbeeGame", run.LastDump("Global/FresbeeGame"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    // ---- job 3: the battle bag ----

    private const string BattleBag = "[{\"i\":\"10c10001\",\"idx\":\"1\",\"n\":1},{\"i\":\"10c20001\",\"idx\":\"2\",\"n\":1},{\"i\":\"50f00001\",\"idx\":\"3\",\"n\":2}]";
    private const string OpenBag = "click Global/100001_1\nclick Global/InfoUi/btnBattleBag\nwait 10\n";
    private const string Bb = "Global/BattleBag/BattleBagUI/";

    [Fact]
    public void TheBattleBagOfAPetEquipsGearAndSkillsChecksAndUsesItems()
    {
        GameRun run = GameRun.Play(GameRun.Login + OpenBag + "dump " + Bb + "list\n" +
            "click " + Bb + "list/equip_0/btns/btnEquip\nwait 3\ndump " + Bb + "worn\n" +
            "click " + Bb + "list/equip_1/btns/btnCheck\ndump Global/CheckUI/txtName\nclick " + Bb + "worn/worn_Weapon/btns/btnCheck\ndump Global/CheckUI/txtName\n" +
            "click " + Bb + "tabSkill\nclick " + Bb + "list/skill_5/btns/btnEquip\nwait 3\nclick " + Bb + "slots/slot_LeftMid/btns/btnCheck\ndump Global/CheckUI/txtName\n" +
            "click " + Bb + "slots/slot_LeftTop\nclick " + Bb + "slots/slot_LeftTop/btns/btnDown\nwait 3\ndump " + Bb + "slots\n" +
            "click " + Bb + "tabItem\nclick " + Bb + "list/item_2/btns/btnCheck\ndump Global/CheckUI/txtName\n" +
            "click " + Bb + "list/item_2/btns/btnUse\nwait 3\nclick " + Bb + "tabSkill\ndump " + Bb + "list",
            GameRun.Bag(BattleBag));
        JObject data = run.Sent("battlemsg/1").Single();
        Assert.Equal("100001", (string)data["t_user_id"]);
        Assert.Equal(1, (int)data["dog_id"]);
        string list = run.DumpAfter(Bb + "list");
        Assert.Contains("\"Wooden sword\"", list);
        Assert.Contains("\"Iron helmet\"", list);
        JObject equip = run.Sent("battlemsg/10").Single();
        Assert.Equal("10c10001", (string)equip[ProtocolConstants.BattleMsg.USE_ITEM_ID]);
        Assert.Equal("1", (string)equip[ProtocolConstants.BattleMsg.ITEM_BAG_INDEX]);
        Assert.Contains("worn_Weapon", run.DumpAfter(Bb + "worn"));
        // each View shows its row: a bag piece, the worn piece, the skill in a slot, a bag item
        Assert.Equal(new[] { "Iron helmet", "Wooden sword", "5", "Battle stone" },
            run.Dumps("Global/CheckUI/txtName").Select(d => d.Split('"')[1]));
        // skill 5 goes into the first open empty slot; the skill of the left top slot is taken off
        JObject[] skills = run.Sent("battlemsg/12").ToArray();
        Assert.Equal(2, skills.Length);
        Assert.Equal(5, (int)skills[0][ProtocolConstants.BattleMsg.EQUIPMENT_SKILL_ID]);
        Assert.Equal((int)SkillField.LeftMid, (int)skills[0][ProtocolConstants.BattleMsg.EQUIPMENT_SKILL_FIELD]);
        Assert.Equal(0, (int)skills[1][ProtocolConstants.BattleMsg.EQUIPMENT_SKILL_ID]);
        Assert.Equal((int)SkillField.LeftTop, (int)skills[1][ProtocolConstants.BattleMsg.EQUIPMENT_SKILL_FIELD]);
        string slots = run.DumpAfter(Bb + "slots");
        Assert.Contains("slot_LeftTop\n    text \"\"", slots);
        Assert.Contains("slot_LeftMid\n    text \"5\"", slots);
        // the battle stone read: the skill the reply names is learned
        Assert.Equal("50f00001", (string)run.Sent("battlemsg/19").Single()[ProtocolConstants.BattleMsg.USE_ITEM_ID]);
        Assert.Contains("skill_7", run.LastDump(Bb + "list"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void GearTheServerRefusesIsTakenOffAgain()
    {
        GameRun run = GameRun.Play(GameRun.Login + OpenBag + "click " + Bb + "list/equip_0/btns/btnEquip\nwait 3\ndump " + Bb + "worn",
            GameRun.Bag(BattleBag, "{\"battlemsg/10\": {\"rm\": \"1\"}}"));
        Assert.Single(run.Sent("battlemsg/10"));
        Assert.Equal("worn", run.DumpAfter(Bb + "worn").Trim());
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ThePicturesOfThePetsInTheBattleBagShowThePressedPetsSkills()
    {
        // a second pet, Rex; each pet's battle data, with its skill, slot and worn piece, comes with
        // its reply: Kitty's when the bag opens, Rex's when its picture is pressed
        JObject kitty = (JObject)GameRun.Replies()["battlemsg/1"], rex = (JObject)kitty.DeepClone();
        kitty["btdata"]["skills"] = "1";
        kitty["btdata"]["skills_field"] = "1_1_1,2_0_1,3_0_0,4_0_0,5_0_0,6_0_0";
        kitty["btdata"]["equip"] = "10c10001";
        rex["btdata"]["skills"] = "2";
        rex["btdata"]["skills_field"] = "1_2_1,2_0_1,3_0_0,4_0_0,5_0_0,6_0_0";
        rex["btdata"]["equip"] = "10c20001";
        string replies = GameRun.Ud(ud => { JObject pet = (JObject)ud["dd"][0].DeepClone(); pet["di"] = 2; pet["name"] = "UmV4"; ((JArray)ud["dd"]).Add(pet); },
            new JObject { ["battlemsg/1"] = new JArray(kitty, rex) }.ToString());
        GameRun run = GameRun.Play(GameRun.Login + OpenBag + "dump " + Bb + "worn\ndump " + Bb + "slots\n" +
            "click " + Bb + "tabSkill\nclick " + Bb + "photos/100001_2\nwait 5\n" +
            "dump " + Bb + "photos\ndump " + Bb + "list\ndump " + Bb + "worn\ndump " + Bb + "slots", replies);
        Assert.Equal(2, (int)run.Sent("battlemsg/1")[1]["dog_id"]);
        string photos = run.DumpAfter(Bb + "photos");
        Assert.Contains("txt_Name \"Rex\"", photos);
        // the mark moved to the pet pressed
        Assert.Contains("selected (off)\n  100001_2", photos);
        Assert.EndsWith("    selected", photos.TrimEnd());
        Assert.Contains("  skill_2\n", run.DumpAfter(Bb + "list"));
        Assert.DoesNotContain("skill_1", run.DumpAfter(Bb + "list"));
        // each pet's worn piece and slot skill show as its reply comes
        string[] worn = run.Dumps(Bb + "worn"), slots = run.Dumps(Bb + "slots");
        Assert.Contains("worn_Weapon\n    text \"Wooden sword\"", worn[0]);
        Assert.Contains("slot_LeftTop\n    text \"1\"", slots[0]);
        Assert.Contains("worn_Head\n    text \"Iron helmet\"", worn[1]);
        Assert.DoesNotContain("worn_Weapon", worn[1]);
        Assert.Contains("slot_LeftTop\n    text \"2\"", slots[1]);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheToolbarsMakeWayWhileTheBattleBagIsOpen()
    {
        GameRun run = GameRun.Play(GameRun.Login + OpenBag + "dump Global/UserUi\nclick Global/BattleBag/btnClose\nwait 3\ndump Global/BattleBag\ndump Global/UserUi");
        Assert.Contains("GUIText (off) \"1000\"", run.DumpAfter("Global/UserUi"));
        Assert.Contains("? no object at Global/BattleBag", run.DumpAfter("Global/BattleBag"));
        Assert.Contains("GUIText \"1000\"", run.LastDump("Global/UserUi"));
    }

    // ---- job 4: a battle ----

    private const string Revolt = "click " + Bb + "tabRelation\nclick " + Bb + "list/cat_100003_2\nclick " + Bb + "list/cat_100003_2/btns/btnEquip\n";

    [Fact]
    public void ARevoltAgainstTheMasterPlaysItsTurnsAndFreesThePet()
    {
        GameRun run = GameRun.Play(GameRun.Login + OpenBag + "click " + Bb + "tabRelation\ndump " + Bb + "list\n" +
            Revolt.Substring(Revolt.IndexOf('\n') + 1) + "wait 45\ndump Global/PvpScene\nwait 35\ndump Global/PvpScene\nwait 25\ndump Global/PvpScene\n" +
            "wait 200\ndump " + Bb + "list");
        JObject fight = run.Sent("battlemsg/4").Single();
        Assert.Equal("100003", (string)fight[ProtocolConstants.BattleMsg.T_USER_ID]);
        Assert.Equal(2, (int)fight[ProtocolConstants.BattleMsg.T_DOG_ID]);
        Assert.Equal(((int)BattleType.BT_REVOLT).ToString(), (string)fight[ProtocolConstants.BattleMsg.BATTLE_TYPE]);
        Assert.Contains("\"Rex\"", run.DumpAfter(Bb + "list"));
        // the first turn hits for 30; the second shows skill 3's name and effect, and hits for 80
        string[] field = run.Dumps("Global/PvpScene");
        Assert.Contains("hp_100003_2 \"70\"", field[0]);
        Assert.Contains("DamageState(Clone) [Hit]", field[0]);
        Assert.Contains("DamageState(Clone) [3]", field[1]);
        Assert.Contains("3(Clone)", field[1]);
        Assert.Contains("hp_100003_2 \"0\"", field[2]);
        Assert.Contains("[PvpScene] effect of 100001_1 ended", run.Output);
        Assert.Contains("[PvpScene] 100001_1 won against 100003_2", run.Output);
        // the pet no longer serves its master
        Assert.DoesNotContain("Rex", run.LastDump(Bb + "list"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ALostRevoltKeepsTheMaster()
    {
        GameRun run = GameRun.Play(GameRun.Login + OpenBag + Revolt + "wait 300\ndump " + Bb + "list",
            "{\"battlemsg/4\": {\"btdata\": {\"recdfriendgp\": \"100001_1\", \"recdenmgp\": \"100003_2\", \"recdvictorygp\": \"100003_2\", " +
            "\"recdhp\": {\"100001_1\": 50, \"100003_2\": 100}, \"recddata\": [{\"turnattacker\": \"100003_2\", \"turndamages\": 60, \"turndmgstate\": 16, \"turnuseskills\": 0}]}}}");
        Assert.Contains("[PvpScene] 100003_2 won against 100001_1", run.Output);
        Assert.Contains("\"Rex\"", run.DumpAfter(Bb + "list"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void TheMastersRowStartsTheRevoltWhenTheRelationReplyHoldsOnlyAnotherPetsRecord()
    {
        // pet 100003_21's record, none of the master 100003_2
        GameRun run = GameRun.Play(GameRun.Login + OpenBag + Revolt + "wait 10",
            "{\"battlemsg/17\": {\"btdata\": {\"100003_21\": {\"ui\": \"100003\", \"di\": 21, \"name\": \"Qm9i\", \"t\": 0, \"lv\": 5, \"s\": \"1\"}}}}");
        JObject fight = run.Sent("battlemsg/4").Single();
        Assert.Equal("100003", (string)fight[ProtocolConstants.BattleMsg.T_USER_ID]);
        Assert.Equal(2, (int)fight[ProtocolConstants.BattleMsg.T_DOG_ID]);
        Assert.Empty(run.Sent("battlemsg/18"));
    }
}
