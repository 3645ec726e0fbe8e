/*
 * Plays levels 21 to 30 from scripted input and asserts on the rendered text of the screens it
 * captures. Each test opens its level with Game.Open and appends drag, click and wait commands. It
 * then reads Game.Play's output for the level's closing line or a LoseScene(Clone) entry. Where a
 * state before and after a step matters, it compares separate entries from Game.Screens.
 */
using Xunit;

public class Levels21To30Tests
{
    [Fact]
    public void Level21WearingTheHeadsetBeforeThePhoneRingsWins()
    {
        // The headset must be in place within the 15-unit wait; the next test shows that leaving
        // it alone ends in a loss after 16.
        var output = Game.Play(Game.Open(21) + "drag HeadsetImage 360 430\nwait 15\nshow\n");
        Assert.Contains("\"皇上你约了臣妾晚上一起赏月的，你人呢？\"", output);
    }

    [Fact]
    public void Level21LeavingTheHeadsetLetsTheEmperorWalkOffAndLoses()
    {
        var output = Game.Play(Game.Open(21) + "wait 16\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
    }

    [Fact]
    public void Level22DroppingTheLipPrintOnItsTargetWins()
    {
        var output = Game.Play(Game.Open(22) + "drag LipPrintImage 460 480\nwait 2\nshow\n");
        Assert.Contains("\"给我老实交代，这个唇印是谁的！\"", output);
    }

    [Fact]
    public void Level23BuyingTheBookWins()
    {
        var output = Game.Play(Game.Open(23) + "click BookButton\nwait 4\nshow\n");
        Assert.Contains("\"你说，钱是不是被你拿去养其他女人了？\"", output);
    }

    [Fact]
    public void Level23BuyingTheBagLosesAndTheBookNoLongerAnswers()
    {
        // Both buttons are clicked, but the bag comes first, so its loss ends the level and the
        // later book click must not also produce a win.
        var output = Game.Play(Game.Open(23) + "click BagButton\nclick BookButton\nwait 4\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.DoesNotContain("WinScene(Clone)", output);
    }

    [Fact]
    public void Level24LabellingTheEmperorAndTheQueenInTimeWins()
    {
        var output = Game.Play(Game.Open(24) + "drag BrotherText EmperorImage\ndrag SisterText QueenImage\nwait 3\nshow\n");
        Assert.Contains("\"皇上，我们不能再在一起了皇上！\"", output);
    }

    [Fact]
    public void Level24WaitingUntilTheEmperorWalksPastLoses()
    {
        // The walk waits while the game is paused.
        var screens = Game.Screens(Game.Play(Game.Open(24) + "wait 1\nclick PauseButton\nwait 13\nshow\nclick CloseButton\nwait 13\nshow\n"));
        // After 1 unpaused unit and 13 paused ones there is no loss yet; only after resuming for
        // 13 more, 14 unpaused in all, does the walk end in a loss.
        Assert.DoesNotContain("LoseScene", screens[0]);
        var output = screens[1];
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"皇上和半月慢悠悠的逛起了商场。\"", output);
    }

    [Fact]
    public void Level25DroppingTheZOnItsTargetShowsTheDreamAndWins()
    {
        var output = Game.Play(Game.Open(25) + "drag ZImage 360 480\nwait 5\nshow\n");
        Assert.Contains("DreamImage", output);
        Assert.Contains("\"我做梦梦到你出轨了，我们分手吧！\"", output);
    }

    [Fact]
    public void Level26DroppingTheBookOnItsTargetWins()
    {
        var output = Game.Play(Game.Open(26) + "drag BookImage 460 480\nwait 4\nshow\n");
        Assert.Contains("\"最近我要好好学习，分手吧，皇上！\"", output);
    }

    [Fact]
    public void Level27PuttingBothBuddhasOnTheEmperorAndTheQueenWins()
    {
        var output = Game.Play(Game.Open(27) + "drag BuddhaZone1 EmperorImage\ndrag BuddhaZone2 QueenImage\nwait 3\nshow\n");
        Assert.Contains("\"你信佛教，而我信基督。看来只能分手了！\"", output);
    }

    [Fact]
    public void Level28PolishOverAllFiveNailsWins()
    {
        var moves = "drag NailPolishImage Nail1\ndrag NailPolishImage Nail2\ndrag NailPolishImage Nail3\ndrag NailPolishImage Nail4\ndrag NailPolishImage Nail5\n";
        var output = Game.Play(Game.Open(28) + moves + "wait 3\nshow\n");
        Assert.Contains("\"你指甲盖上的月牙太少，可能活不长，我们分手吧！\"", output);
    }

    [Fact]
    public void Level28TheClipperAloneDoesNotWin()
    {
        // These are the same five nail drags as the winning test but with the clipper, so the tool
        // matters and not only which nails are touched.
        var moves = "drag NailClipperImage Nail1\ndrag NailClipperImage Nail2\ndrag NailClipperImage Nail3\ndrag NailClipperImage Nail4\ndrag NailClipperImage Nail5\n";
        var output = Game.Play(Game.Open(28) + moves + "wait 3\nshow\n");
        Assert.DoesNotContain("WinScene(Clone)", output);
    }

    [Fact]
    public void Level29DroppingThePotatoFiveTimesWins()
    {
        // All five drops use the same point, so the level counts repeated drops on one target
        // rather than drops on different targets.
        var drop = "drag PotatoImage 210 580\n";
        var output = Game.Play(Game.Open(29) + drop + drop + drop + drop + drop + "wait 4\nshow\n");
        Assert.Contains("\"咱俩分吧，你放屁太丑了，我遭不住！\"", output);
    }

    [Fact]
    public void Level30SoilAndWaterOnTheTwoTargetsWin()
    {
        // A click that picks nothing leaves the soil in view.
        var output = Game.Play(Game.Open(30) + "click 360 700\nshow\ndrag SoilImage 560 405\ndrag WaterImage 190 380\nwait 3\nshow\n");
        // screens[0] is taken right after the empty click, before the soil is dragged anywhere.
        Assert.Contains("SoilImage", Game.Screens(output)[0]);
        Assert.Contains("\"我们五行相克，不能再在一起了！\"", output);
    }
}
