using System.Linq;
using Newtonsoft.Json.Linq;
using Xunit;

/// <summary>Area 9: the beauty park street, the contest, the cat park, the stadium and passers-by.</summary>
public class StreetTests
{
    const string ToPark = "click Global/FixUi/parkTt\nwait 60\n";
    const string ParkMenu = "click Global/FixUi/picMenuParkOpen\nwait 10\n";

    // The lines of the direct child named name in a dump (children indented by two) and of all under it.
    static string Child(string dump, string name)
    {
        string[] lines = dump.Split('\n');
        int at = System.Array.IndexOf(lines, "  " + name);
        Assert.True(at >= 0, "no child " + name);
        int end = at + 1;
        while (end < lines.Length && lines[end].StartsWith("    ")) end++;
        return string.Join("\n", lines, at, end - at);
    }

    [Fact]
    public void CatParkHousesAreNamedAndFurnishedFromTheNeighboursOfTheReply()
    {
        string nbs = "{\"u/3\": {\"rm\": \"1\", \"dir\": \"lr\", \"d\": ["
            + "{\"p_n\": \"11\", \"i\": \"100003\", \"di\": 1, \"n\": \"QW15\", \"name\": \"Q29jbw==\", \"us\": \"0\", \"t\": 3, \"lvl\": 2,"
            + " \"bd_park\": [{\"i\": \"70300101\", \"p\": \"10_20\", \"idx\": \"1\"}, {\"i\": \"70100101\", \"p\": \"0_0\", \"idx\": \"2\"}]},"
            + "{\"p_n\": \"12\", \"i\": \"100001\", \"di\": 1, \"n\": \"VG9t\", \"name\": \"S2l0dHk=\", \"us\": \"1\", \"t\": 0, \"lvl\": 3}]}}";
        GameRun run = GameRun.Play(GameRun.Login + ToPark + "dump Park/Park/Curr", nbs);
        Assert.Equal("nc", (string)run.Sent("u/3").Single()["nt"]);
        string unit = run.DumpAfter("Park/Park/Curr");
        // house 11 wears what its owner placed: the house and the sofa at its place
        string h11 = Child(unit, "11");
        Assert.Contains("70100000 [70100101]", h11);
        Assert.Contains("70300101", h11);
        // house 12 has nothing placed: the starter furniture
        Assert.Contains("70100000 [70100602]", Child(unit, "12"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void BeautySeatsShowEachContestantsNumberVotesAndPet()
    {
        GameRun run = GameRun.Play(GameRun.Login + ToPark + ParkMenu + "click Global/FixUi/butyTt\nwait 60\ndump Park/Park/Curr");
        JObject ask = run.Sent("u/19").Single();
        Assert.Equal("nc", (string)ask["nt"]);
        string seats = run.DumpAfter("Park/Park/Curr");
        string s1 = Child(seats, "1");
        Assert.Contains("NumNum \"No. 1\"", s1);
        Assert.Contains("TktNum \"Votes: 7\"", s1);
        Assert.Contains("100002_1", s1);
        Assert.Contains("body [11300002]", s1);
        Assert.Contains("NumNum \"No. 2\"", Child(seats, "2"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void ATapOnASeatedPetOpensItsSeatAndItsVoteTellsTheSeatsNewTotal()
    {
        GameRun run = GameRun.Play(GameRun.Login + ToPark + ParkMenu + "click Global/FixUi/butyTt\nwait 60\nclick Park/Park/Curr/2/100004_1\nwait 10\n"
            + "click Park/Park/Curr/2/NbInfo/vote\nwait 10\ndump Global/MsgConfirmUI/Panel/Content", GameRun.Ud(ud => ud["upda"]["lvl"] = 10));
        Assert.Equal(2, (int)run.Sent("u/20").Single()["b_n"]);
        // the reply's 8 votes of the seat, and 4 of the player's 5 left
        Assert.Contains("\"You voted! This entry now has 8 votes. Votes left: 4.\"", run.DumpAfter("Global/MsgConfirmUI/Panel/Content"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void SigningUpInTheSeatsSendsThePickedPetAndShowsItsSeat()
    {
        // the seats hold the player's entry at the seat the sign-up's reply gives (3)
        JObject seats = (JObject)GameRun.Replies()["u/19"];
        ((JArray)seats["d"]).Add(JObject.Parse("{\"p_n\": \"12\", \"i\": \"100001\", \"di\": 1, \"n\": \"VG9t\", \"us\": \"1\", \"lvl\": 3,"
            + " \"btd\": {\"num\": 3, \"t\": 0, \"uid\": \"100001\", \"did\": 1, \"c\": \"\"}, \"dd\": {\"ui\": \"100001\", \"di\": 1, \"t\": 0}}"));
        GameRun run = GameRun.Play(GameRun.Login + ToPark + ParkMenu + "click Global/FixUi/butyTt\nwait 60\nclick Global/UserUi/picBeautyAdd\nwait 10\n"
            + "click Global/BabyUI/btnDog0\nclick Global/BabyUI/btnOk\nwait 60\ndump Park/Park/Curr/3", new JObject { ["u/19"] = seats }.ToString());
        Assert.Equal(1, (int)run.Sent("u/21").Single()["did"]);
        Assert.Equal(2, run.Sent("u/19").Count);
        Assert.Contains("nick \"Tom\"", run.DumpAfter("Park/Park/Curr/3"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void StadiumSectionsFillWithTheTrackObstaclesBoardsAndViewers()
    {
        GameRun run = GameRun.Play(GameRun.Login + ToPark + ParkMenu + "click Global/FixUi/picSport\nwait 30\ndump Sport/Sport/0\ndump Sport/Sport/1");
        string s0 = run.DumpAfter("Sport/Sport/0");
        string s1 = run.DumpAfter("Sport/Sport/1");
        // props.json: a hurdle at 150 in the first 300, a pool at 420 in the next
        Assert.Contains("hurdle_150", s0);
        Assert.DoesNotContain("pool", s0);
        Assert.Contains("pool_420", s1);
        // the ad boards (the day's, by the server's 9:30) run on through the sections, and every
        // viewer wears clothes
        Assert.Contains("Board1 [sportBoardD1]", s0);
        Assert.Contains("Board1 [sportBoardD3]", s1);
        Assert.Contains("Viewer11 [", s1);
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }

    [Fact]
    public void APasserByNamedByTheNeighbourReplyWalksIntoThePark()
    {
        GameRun run = GameRun.Play(GameRun.Login + ToPark + "wait 180\ndump Global");
        Assert.Equal("100004", (string)run.Sent("u/11").Single()["i"]);
        Assert.Contains("  100004_1\n", run.DumpAfter("Global"));
        Assert.DoesNotContain("EXCEPTION", run.Output);
    }
}
