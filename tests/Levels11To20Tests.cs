/*
 * Checks levels 11 to 20 end to end: each fact builds a move script, puts Game.Open in front of it
 * to reach the level from the start screen, runs it through Game.Play on a fresh scene and
 * searches the printed output. Winning facts look for the level's quoted closing line; losing
 * facts look for "LoseScene(Clone)", the name Instantiate gives a copy of LoseScene, and some also
 * for a quoted line. Moves name objects or screen points, and the clock advances through frames
 * and waits, so the timings and coordinates are tied to each level's layout and pace.
 */
using Xunit;

public class Levels11To20Tests
{
    [Fact]
    public void Level11ThreeTimedTapsOnTheGroundThrowTheQueenOff()
    {
        var output = Game.Play(Game.Open(11) + "click LandImage\nframes 55\nclick LandImage\nframes 111\nclick LandImage\nwait 3\nshow\n");
        Assert.Contains("\"呀，爱妃，你怎么飞出去了!\"", output);
    }

    [Fact]
    public void Level12DraggingTheKettleToTheSpotWins()
    {
        var output = Game.Play(Game.Open(12) + "drag KettleImage 520 250\nwait 5\nshow\n");
        Assert.Contains("\"天哪，你是谁啊你？\"", output);
    }

    [Fact]
    public void Level13SixMessagesThenTheWinButtonWin()
    {
        var moves = "";
        for (var i = 1; i <= 6; i++)
        {
            // Each round types m1 to m6 into PlayerInput and sends it, six sends in all before
            // WinButton.
            moves += "type PlayerInput m" + i + "\nclick SendButton\n";
        }
        var output = Game.Play(Game.Open(13) + moves + "click WinButton\nshow\n");
        Assert.Contains("\"好啊，皇上，你到底有多少事情瞒着我！\"", output);
    }

    [Fact]
    public void Level14DroppingInTheOpenRingBoxWins()
    {
        // The second click hits a bare screen point, and the dragged object is a copy made at
        // runtime, so its name carries Instantiate's (Clone) suffix.
        var output = Game.Play(Game.Open(14) + "click RingBoxImage\nclick 75 580\nwait 3.3\ndrag Level14Item(Clone) 314 280\nwait 6\nshow\n");
        Assert.Contains("\"皇上。。。这大礼臣妾不敢收啊！\"", output);
    }

    [Fact]
    public void Level14LettingTheCoupleMeetLoses()
    {
        var output = Game.Play(Game.Open(14) + "wait 9\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
    }

    [Fact]
    public void Level15PlusOnTheEmperorsBoxWins()
    {
        var output = Game.Play(Game.Open(15) + "drag PlusImage 405 260\nwait 7\nshow\n");
        Assert.Contains("\"皇上，你这是耍流氓呢吗皇上！\"", output);
    }

    [Fact]
    public void Level15WaitingTillTheEmperorWalksOffLoses()
    {
        var output = Game.Play(Game.Open(15) + "wait 9\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"别只顾着谈恋爱啊皇上，你的子民快不行了！\"", output);
    }

    [Fact]
    public void Level16ThreeSixesThenSendWins()
    {
        // Each drag here goes between two screen points rather than named objects, and three such
        // drags come before the send.
        var output = Game.Play(Game.Open(16) + "drag 510 80 360 180\ndrag 510 80 360 180\ndrag 510 80 360 180\nclick SendButton\nwait 1.5\nshow\n");
        Assert.Contains("\"分手！分手！分手！\"", output);
    }

    [Fact]
    public void Level17TreadingOnTheQueensShadowWins()
    {
        var output = Game.Play(Game.Open(17) + "drag EmperorShadowImage 205 180\nwait 2.5\nshow\n");
        Assert.Contains("\"你踩到我的影子了！分手！\"", output);
    }

    [Fact]
    public void Level18ScissorsOnTheQueenWin()
    {
        var output = Game.Play(Game.Open(18) + "drag ScissorImage QueenImage\nwait 2.5\nshow\n");
        Assert.Contains("\"你剪了短发就不像她了，分手吧！\"", output);
    }

    [Fact]
    public void Level18SeatingTheQueenAtTheBarbersLoses()
    {
        var output = Game.Play(Game.Open(18) + "drag QueenImage TargetPosition\nwait 9\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"哇塞，爱妃你理的发型好好看啊！\"", output);
    }

    [Fact]
    public void Level19BookFromUnderTheQuiltToTheEmperorWins()
    {
        var output = Game.Play(Game.Open(19) + "click QuiltImage\ndrag BookImage 510 400\nwait 6.5\nshow\n");
        Assert.Contains("\"皇上你什么情况啊皇上？！\"", output);
    }

    [Fact]
    public void Level19PhoneToTheEmperorLoses()
    {
        var output = Game.Play(Game.Open(19) + "drag PhoneImage 510 400\nwait 6.5\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"皇上和半月皇后关灯生皇子咯~\"", output);
    }

    [Fact]
    public void Level20WipingTheBlotsFromSixDownToOneWins()
    {
        // These are the same six points as in the losing fact below, visited in the opposite
        // order, so only the order decides the ending; two frames then pass instead of a timed
        // wait.
        var output = Game.Play(Game.Open(20) + "drag DusterImage 204 470\ndrag DusterImage 204 290\ndrag DusterImage 360 200\ndrag DusterImage 516 290\ndrag DusterImage 516 470\ndrag DusterImage 360 560\nframes 2\nshow\n");
        Assert.Contains("\"你居然逆时针洗碗，看来我们合不来，分手吧！\"", output);
    }

    [Fact]
    public void Level20WipingTheBlotsFromOneUpToSixLoses()
    {
        var output = Game.Play(Game.Open(20) + "drag DusterImage 360 560\ndrag DusterImage 516 470\ndrag DusterImage 516 290\ndrag DusterImage 360 200\ndrag DusterImage 204 290\ndrag DusterImage 204 470\nframes 2\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"哇，爱妃你碗洗的好干净哦！\"", output);
    }
}
