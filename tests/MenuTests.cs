/*
 * Drives the menus around the levels, such as the start screen, level picker, extra panels, pause,
 * win, lose, skip, hint and gold, through Game.Play scripts, and checks what each screen lists.
 * Count tallies exact occurrences of a string in the output. Line pulls one object's line out of a
 * screen so that positions can be compared between screens. Some tests pass stored values as
 * Game.Play's second argument and read PlayerPrefs.txt afterwards to see what was kept.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Regex.Escape makes text match literally, so characters such as parentheses or dots in the
    /// text are not read as pattern syntax; Count(output, "sound: Click") counts each click-sound
    /// line.
    /// </summary>
    static int Count(string output, string text) => Regex.Matches(output, Regex.Escape(text)).Count;

    /// <summary>
    /// Matches the first line whose trimmed text begins with name followed by a space, so a longer
    /// name that merely starts with it is not taken; First throws if no such line exists.
    /// </summary>
    static string Line(string screen, string name) => screen.Split('\n').First(l => l.TrimStart().StartsWith(name + " "));

    [Fact]
    public void ExampleRecordsStartAndFinishLevel()
    {
        // Runs the Example script instead of the game; its whole output must be exactly these two
        // analytics lines.
        var output = Game.Play("click 400 810\ndrag 400 450 400 610\nclick 400 610\nframes 2\n", script: "Example");
        Assert.Equal("umeng: StartLevel your level name\numeng: FinishLevel your level name\n", output);
    }

    [Fact]
    public void StartOpensThePickerWithOnlyLevelOneOpen()
    {
        var screen = Game.Screens(Game.Play("click StartButton\nshow\n", ""))[0];
        Assert.DoesNotContain("StartScene", screen);
        // These lines are matched with their indentation: Level1Button is followed directly by
        // Level2Button with no Lock child, while Level40Button has one.
        Assert.Contains("Level1Button (210, 600) [Level1Button]\n        Level2Button", screen);
        Assert.Contains("Level40Button (6990, 360) [Level40Button]\n          Lock", screen);
    }

    [Fact]
    public void MoreGamesOpensEachAddressAndCloses()
    {
        var output = Game.Play("click MoreGameButton\nclick Game1Button\nclick Game2Button\nclick Game3Button\nclick Game4Button\nshow\nclick CloseButton\nshow\n");
        // Exactly four addresses are opened, one for each game button.
        Assert.Equal(4, Count(output, "url: https://"));
        Assert.Contains("url: https://m.3839.com/a/109034.htm", output);
        var screens = Game.Screens(output);
        Assert.Contains("MoreGameScene(Clone)", screens[0]);
        Assert.DoesNotContain("MoreGameScene", screens[1]);
        Assert.Contains("StartButton", screens[1]);
    }

    [Fact]
    public void ProductionTeamOpensAndCloses()
    {
        var screens = Game.Screens(Game.Play("click ProductionTeamButton\nshow\nclick CloseButton\nshow\n"));
        Assert.Contains("ProductionTeamScene(Clone)", screens[0]);
        Assert.DoesNotContain("ProductionTeamScene", screens[1]);
    }

    [Fact]
    public void EscapeQuitsOnlyFromTheStartScreen()
    {
        // Escape on the picker leaves the run going, so the later show still yields one screen; on
        // the start screen it ends the run before show, leaving none.
        Assert.Single(Game.Screens(Game.Play("click StartButton\nkey Escape\nshow\n")));
        Assert.Empty(Game.Screens(Game.Play("key Escape\nshow\n")));
    }

    [Fact]
    public void PickerPagesSnapsClosesAndStartsALevel()
    {
        // Two pages right and one back leaves Level5Button first, so each page starts four levels
        // on; the swipe from x 600 to 100 then settles one page further, with Level9Button first.
        var screens = Game.Screens(Game.Play("click StartButton\nclick RightPageButton\nclick RightPageButton\nclick LeftPageButton\nshow\n" +
            "drag 600 480 100 480\nwait 3\nshow\nclick CloseButton\nshow\nclick StartButton\nclick 930 600\nshow\nclick LeftPageButton\nclick Level5Button\nshow\n"));
        Assert.Contains("Level5Button (210, 600)", screens[0]);
        Assert.Contains("Level9Button (210, 600)", screens[1]);
        Assert.Contains("StartScene(Clone)", screens[2]);
        // The tap at 930 600 starts no level; the later LeftPageButton and Level5Button clicks do,
        // and the level opens together with LevelButtonScene.
        Assert.DoesNotContain("Level5Scene", screens[3]);
        Assert.DoesNotContain("SelectLevelScene", screens[4]);
        Assert.Contains("Level5Scene(Clone)", screens[4]);
        Assert.Contains("LevelButtonScene(Clone)", screens[4]);
    }

    [Fact]
    public void LockedLevelPlaysAfterTheAdWithoutUnlocking()
    {
        // Closing the try-play panel over a paused level keeps the level paused behind the picker.
        var output = Game.Play(Game.Open(3) + "click PauseButton\nclick SelectLevelButton\nclick Level4Button\nclick CloseButton\nwait 20\nshow\n" +
            "click Level4Button\nclick TryPlayButton\nshow\n", "levelNumber=3");
        var screens = Game.Screens(output);
        Assert.Contains("SelectLevelScene(Clone)", screens[0]);
        Assert.DoesNotContain("TryPlayScene", screens[0]);
        Assert.DoesNotContain("LoseScene", screens[0]);
        Assert.Contains("ad: shown", output);
        Assert.Contains("Level4Scene(Clone)", screens[1]);
        Assert.Contains("levelNumber=3", System.IO.File.ReadAllText("PlayerPrefs.txt"));
    }

    [Fact]
    public void GoldPlusAddsFiveGoldKeptAcrossRuns()
    {
        var screens = Game.Screens(Game.Play(Game.Open(1) + "show\nclick GoldPlusButton\nshow\n", "levelNumber=1\ngoldNumber=7"));
        Assert.Contains("GoldText (120, 910) \"7\"", screens[0]);
        Assert.Contains("GoldText (120, 910) \"12\"", screens[1]);
        // This third run passes null instead of stored values and still sees 12, so the gold added
        // in the previous run was saved and read back.
        Assert.Contains("GoldText (120, 910) \"12\"", Game.Play(Game.Open(1) + "show\n", null));
    }

    [Fact]
    public void PauseFreezesResumesRetriesAndOpensThePicker()
    {
        var screens = Game.Screens(Game.Play(Game.Open(3) + "click PauseButton\nshow\nwait 1\nshow\nclick CloseButton\nwait 1\nshow\n" +
            "click PauseButton\nclick RetryButton\nshow\nclick PauseButton\nclick SelectLevelButton\nshow\nclick CloseButton\nwait 1\nshow\n"));
        // Screens 0 and 1 are a paused second apart and must match; the queen then moves once
        // resumed, again after Retry, and again after the picker is closed.
        string queen = Line(screens[0], "QueenImage");
        Assert.Equal(queen, Line(screens[1], "QueenImage"));
        Assert.NotEqual(queen, Line(screens[2], "QueenImage"));
        Assert.DoesNotContain("PauseScene", screens[3]);
        Assert.NotEqual(Line(screens[2], "QueenImage"), Line(screens[3], "QueenImage"));
        Assert.Contains("SelectLevelScene(Clone)", screens[4]);
        Assert.DoesNotContain("SelectLevelScene", screens[5]);
        Assert.NotEqual(Line(screens[4], "QueenImage"), Line(screens[5], "QueenImage"));
    }

    [Fact]
    public void WinUnlocksTheNextLevelAndOffersRetryAndNext()
    {
        // Drags the queen from 380 400 to 640 400 and waits; Retry then puts her back at 400, 380
        // with the win panel gone.
        const string win = "drag 380 400 640 400\nwait 3\n";
        var screens = Game.Screens(Game.Play(Game.Open(1) + win + "click RetryButton\nshow\n" + win + "click NextLevelButton\nshow\n", "levelNumber=1"));
        Assert.Contains("QueenImage (400, 380)", screens[0]);
        Assert.DoesNotContain("WinScene", screens[0]);
        Assert.Contains("Level2Scene(Clone)", screens[1]);
        // A fresh run with null stored values can still open level 2, so the unlock from the win
        // was written out.
        Assert.Contains("Level2Scene(Clone)", Game.Play(Game.Open(2) + "show\n", null));
    }

    [Fact]
    public void NextLevelAfterTheLastLevelOpensThePicker()
    {
        // Waiting 16 is the level 40 win from its own test, so NextLevelButton is pressed on the
        // last level's win panel.
        var screen = Game.Screens(Game.Play(Game.Open(40) + "wait 16\nclick NextLevelButton\nshow\n"))[0];
        Assert.Contains("SelectLevelScene(Clone)", screen);
        Assert.DoesNotContain("WinScene", screen);
    }

    [Fact]
    public void LoseShowsThePanelsOwnMessageAndRetries()
    {
        var screens = Game.Screens(Game.Play(Game.Open(3) + "wait 20\nshow\nclick RetryButton\nshow\n"));
        Assert.Contains("MessageText (360, 630) \"闯关失败了，再试一次吧！\"", screens[0]);
        Assert.DoesNotContain("LoseScene", screens[1]);
        Assert.Contains("Level3Scene(Clone)", screens[1]);
    }

    [Fact]
    public void SkipTakesFiveGoldOrAnAdAndCloseResumes()
    {
        // With 5 gold, the second SkipLevelButton click spends all five, leaving 0, and level 2
        // opens and is stored. The run below has 4 gold and gets SkipLevelNoGoldScene instead,
        // whose button shows an ad before level 2.
        var output = Game.Play(Game.Open(1) + "click SkipLevelButton\nclick CloseButton\nshow\nclick SkipLevelButton\nclick SkipLevelButton\nframes 1\nshow\n", "levelNumber=1\ngoldNumber=5");
        var screens = Game.Screens(output);
        Assert.DoesNotContain("SkipLevelScene", screens[0]);
        Assert.Contains("Level2Scene(Clone)", screens[1]);
        Assert.Contains("GoldText (120, 910) \"0\"", screens[1]);
        Assert.Contains("levelNumber=2", System.IO.File.ReadAllText("PlayerPrefs.txt"));
        output = Game.Play(Game.Open(1) + "click SkipLevelButton\nshow\nclick SkipLevelNoGoldButton\nshow\n", "levelNumber=1\ngoldNumber=4");
        screens = Game.Screens(output);
        Assert.Contains("SkipLevelNoGoldScene(Clone)", screens[0]);
        Assert.Contains("ad: shown", output);
        Assert.Contains("Level2Scene(Clone)", screens[1]);
    }

    [Fact]
    public void HintShowsTheLevelsHintAndCloses()
    {
        var screens = Game.Screens(Game.Play(Game.Open(7) + "click HintButton\nshow\nclick CloseButton\nshow\n"));
        // The hint image depends on the level: Hint7 for level 7.
        Assert.Contains("HintImage (360, 530) [Hint7]", screens[0]);
        Assert.DoesNotContain("HintScene", screens[1]);
    }

    [Fact]
    public void EveryButtonClickPlaysTheClickSound()
    {
        var output = Game.Play("click MoreGameButton\nclick CloseButton\nclick ProductionTeamButton\nclick CloseButton\n" + Game.Open(1) +
            "click PauseButton\nclick CloseButton\nclick HintButton\nclick CloseButton\nclick SkipLevelButton\nclick CloseButton\nclick GoldPlusButton\n");
        // Counts every Click sound line over the whole run, including any made by the
        // level-opening commands.
        Assert.Equal(13, Count(output, "sound: Click"));
    }
}
