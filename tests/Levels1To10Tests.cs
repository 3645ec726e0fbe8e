/*
 * Plays levels 1 to 10 through scripted input and judges each ending by the text on screen. Each
 * test starts with Game.Open for the level, appends drag, click, wait and show commands, hands the
 * script to Game.Play and searches the returned output. A win shows as the level's own closing
 * line and a loss as a LoseScene(Clone) entry. Repeat builds runs of identical commands for levels
 * that need many taps.
 */
using System.Linq;
using Xunit;

public class Levels1To10Tests
{
    /// <summary>
    /// Joins times copies of move with no separator, so each move must end in its own newline;
    /// Repeat("click 360 200\n", 3) yields three click lines, and times 0 yields an empty string.
    /// </summary>
    static string Repeat(string move, int times)
    {
        return string.Concat(Enumerable.Repeat(move, times));
    }

    [Fact]
    public void Level1PushingTheQueenPastTheLineWins()
    {
        var output = Game.Play(Game.Open(1) + "drag QueenImage 600 380\nwait 3\nshow\n");
        Assert.Contains("\"怎么样，是不是还挺简单的？\"", output);
    }

    [Fact]
    public void Level2ClickingFastEnoughWins()
    {
        // Forty taps at one point win here while five in the next test lose, so the level's pass
        // mark lies somewhere between those counts.
        var output = Game.Play(Game.Open(2) + Repeat("click 360 200\n", 40) + "wait 3\nshow\n");
        Assert.Contains("\"不帮哀家拎东西就算了，还丢下哀家自己走了！\"", output);
    }

    [Fact]
    public void Level2TooFewClicksLoses()
    {
        var output = Game.Play(Game.Open(2) + Repeat("click 360 200\n", 5) + "wait 10\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
    }

    [Fact]
    public void Level3GivingTheGirlTheFlowerWins()
    {
        var output = Game.Play(Game.Open(3) + "drag FlowerImage GirlImage\nwait 6\nshow\n");
        Assert.Contains("\"你居然背着老娘在这里撩妹纸！\"", output);
    }

    [Fact]
    public void Level3LeavingTheFlowerLoses()
    {
        var output = Game.Play(Game.Open(3) + "wait 6\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
    }

    [Fact]
    public void Level4FreeingOneRiderWins()
    {
        // Freeing only the left rider wins, whereas the next test frees both and loses, so the
        // count of belts clicked decides the outcome.
        var output = Game.Play(Game.Open(4) + "click LeftSafetyBeltImage\nwait 10\nshow\n");
        Assert.Contains("\"看这回还不拆散你俩！\"", output);
    }

    [Fact]
    public void Level4FreeingBothRidersLoses()
    {
        var output = Game.Play(Game.Open(4) + "click LeftSafetyBeltImage\nclick RightSafetyBeltImage\nwait 8\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
    }

    [Fact]
    public void Level5DroppingBetweenTheCoupleWins()
    {
        var output = Game.Play(Game.Open(5) + "wait 2\nclick BirdImage\nwait 4\nshow\n");
        Assert.Contains("\"难道我们的爱情，连一起接一坨屎都不愿意面对么？\"", output);
    }

    [Fact]
    public void Level6WatchingTheAdWins()
    {
        var output = Game.Play(Game.Open(6) + "click PlayButton\nclick AdButton\nwait 1\nshow\n");
        Assert.Contains("\"皇上错过了约会时间，被半月狂揍了一顿！\"", output);
    }

    [Fact]
    public void Level6WaitingLetsTheEmperorLeave()
    {
        // With no input at all, the 18-unit wait is enough for the emperor to leave, and the loss
        // shows this level's own message as well as the lose panel.
        var output = Game.Play(Game.Open(6) + "wait 18\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"皇上去和半月约会去咯\"", output);
    }

    [Fact]
    public void Level7PlacingTheFloorWins()
    {
        // A pause on the way must not stop the emperor's walk for good.
        var output = Game.Play(Game.Open(7) + "click PauseButton\nclick CloseButton\ndrag FloorImage 312 438\nwait 10\nshow\n");
        Assert.Contains("\"皇上你是不是送错对象了？\"", output);
    }

    [Fact]
    public void Level7LeavingTheGapLoses()
    {
        var output = Game.Play(Game.Open(7) + "wait 7\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
    }

    [Fact]
    public void Level8PlacingTheBookWins()
    {
        var output = Game.Play(Game.Open(8) + "drag YellowBookImage PositionImage\nwait 6\nshow\n");
        Assert.Contains("\"皇上你个挨千刀的，你去哪啦！\"", output);
    }

    [Fact]
    public void Level8TappingTheHoneycombFirstLoses()
    {
        var output = Game.Play(Game.Open(8) + "click HoneycombImage\nwait 6\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        // The book placed after the honeycomb has landed comes too late.
        output = Game.Play(Game.Open(8) + "click HoneycombImage\nwait 3.1\ndrag YellowBookImage PositionImage\nwait 3\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
    }

    [Fact]
    public void Level9FeedingTheGirlWins()
    {
        var output = Game.Play(Game.Open(9) + "drag FoodImage GirlImage\nwait 3\nshow\n");
        Assert.Contains("\"皇上，你给我回来！\"", output);
    }

    [Fact]
    public void Level10ColaAndMentosWin()
    {
        // The first show captures the screen before SkipLevelImage is dragged to 610 700 and the
        // second after, so the assertions below can compare the two.
        var output = Game.Play(Game.Open(10) + "show\ndrag CokeImage Emperor\ndrag SkipLevelImage 610 700\n"
            + "drag KeyImage DrawerImage\ndrag MentosImage Emperor\nwait 4\nshow\n");
        // The entries line up with the show commands in order: screens[0] is the first show and
        // screens[1] the second.
        var screens = Game.Screens(output);
        Assert.DoesNotContain("SkipLevelButton", screens[0]);
        Assert.Contains("SkipLevelButton", screens[1]);
        Assert.Contains("\"我的天，皇上你干嘛啊！\"", screens[1]);
    }

    [Fact]
    public void Level10LettingTheFoodGoLoses()
    {
        // Waiting 26 with no input lets the meal run its course and gives the losing message
        // checked below.
        var output = Game.Play(Game.Open(10) + "wait 26\nshow\n");
        Assert.Contains("\"皇上和半月皇后吃完饭去压马路咯~\"", output);
    }
}
