/*
 * Plays levels 31 to 40 from scripted input, covering dress-up panels, a microphone level and a
 * question round, and checks endings by rendered text. Tests that need the state before and after
 * a step insert extra show commands and compare Game.Screens entries. Level 36 feeds a generated
 * WAV file through a mic command. Wav writes that file to the temp folder and returns its path for
 * the script.
 */
using System.IO;
using Xunit;

public class Levels31To40Tests
{
    [Fact]
    public void Level31DraggingTheNoteThenTheGrandmotherWins()
    {
        var output = Game.Play(Game.Open(31) + "drag NailMessage2 480 400\ndrag GrandMother 510 630\nwait 3\nshow\n");
        Assert.Contains("\"刚才我太奶奶给我托梦了，让我们分手！\"", output);
    }

    [Fact]
    public void Level32FeedingBothFoodsToTheEmperorWins()
    {
        var output = Game.Play(Game.Open(32) + "drag Food1 280 165\ndrag Food2 280 165\nwait 3\nshow\n");
        Assert.Contains("\"你的胸比我还大，分手吧！\"", output);
    }

    [Fact]
    public void Level32DroppingAFoodInALoseBoxLoses()
    {
        // Food1 goes to 210 280 instead of the emperor's spot at 280 165 and lands in a lose box;
        // the loss stands even though Food2 still reaches the emperor afterwards.
        var output = Game.Play(Game.Open(32) + "drag Food1 210 280\ndrag Food2 280 165\nwait 3\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"吃饱喝足啦，上朝去咯！\"", output);
    }

    [Fact]
    public void Level33TappingTheHiddenButtonWins()
    {
        var output = Game.Play(Game.Open(33) + "click WinButton\nwait 1\nshow\n");
        Assert.Contains("\"我们分手吧皇上，你妈妈刚才说我屁股小生不了男孩……\"", output);
    }

    [Fact]
    public void Level34StrawThenYogurtThenLidWins()
    {
        var output = Game.Play(Game.Open(34) + "click OpenButton\ndrag Sucker 360 380\ndrag Yogurt 180 680\nclick LockedImage\nwait 1\nshow\n");
        Assert.Contains("\"你居然舔酸奶盖，你配不上我！\"", output);
    }

    [Fact]
    public void Level35DressingBothInTigerClothWins()
    {
        // A closed shop takes no taps; a used and closed cap shop leaves the cloth shop to the next drag.
        var moves = "drag Emperor 210 330\nclick TigerButton\nclick ClothCloseButton\nclick 280 130\nwait 3\nshow\n" +
            "drag Emperor 510 330\nclick RedButton\nclick CapCloseButton\ndrag Queen 210 330\nclick TigerButton\nwait 3\nshow\n";
        // The run starts from the stored values levelNumber=40 and goldNumber=3 passed as the
        // second argument. screens[0] follows the emperor's tiger cloth alone and screens[1]
        // follows the queen's.
        var screens = Game.Screens(Game.Play(Game.Open(35) + moves, "levelNumber=40\ngoldNumber=3"));
        Assert.DoesNotContain("WinScene", screens[0]);
        Assert.Contains("\"一山不容二虎啊，看来咱们得分手！\"", screens[1]);
    }

    [Fact]
    public void Level36BlowingLoudlyBreaksTheFlagAndWins()
    {
        var output = Game.Play(Game.Open(36) + "mic " + Wav("loud", 25000) + "\nwait 3\nshow\n");
        Assert.Contains("\"啊，帅旗断了，这是不祥之兆啊，我们要分手！\"", output);
    }

    [Fact]
    public void Level36AQuietMicrophoneDoesNothing()
    {
        // At amplitude 2000 the level's isWave flag stays false and nothing wins, while the 25000
        // file in the previous test breaks the flag.
        var output = Game.Play(Game.Open(36) + "mic " + Wav("quiet", 2000) + "\nwait 3\nshow\n");
        Assert.Contains("isWave=false", output);
        Assert.DoesNotContain("WinScene(Clone)", output);
    }

    [Fact]
    public void Level37BothBloodTypeBWins()
    {
        // The panel closes after each pick, so the queen's B needs her own drag.
        var moves = "drag Emperor 210 330\nclick BloodBButton\nclick 280 130\nwait 1\nshow\ndrag Queen 210 330\nclick BloodBButton\nwait 1\nshow\n";
        var screens = Game.Screens(Game.Play(Game.Open(37) + moves));
        Assert.DoesNotContain("WinScene", screens[0]);
        Assert.Contains("\"你是B型血，我也是B型血，咱们生的娃岂不是2B？分手吧！\"", screens[1]);
    }

    [Fact]
    public void Level37BothOnTheUrineTestLoses()
    {
        // Dragging both characters to the same spot at 510 330 loses and shows the message tied to
        // that choice.
        var output = Game.Play(Game.Open(37) + "drag Emperor 510 330\ndrag Queen 510 330\nwait 1\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"你们尿路都好着呢，赶紧生娃去吧！\"", output);
    }

    [Fact]
    public void Level38TappingThePhoneWins()
    {
        var output = Game.Play(Game.Open(38) + "click Phone\nwait 3\nshow\n");
        Assert.Contains("\"我说是哪个猪队友退游戏了，原来是你啊皇上！\"", output);
    }

    [Fact]
    public void Level39TurningTheHousesOppositeWins()
    {
        // The emperor's house is turned once and the queen's three times to leave them facing
        // opposite ways.
        var moves = "click EmperorHouse\nclick QueenHouse\nclick QueenHouse\nclick QueenHouse\nwait 1\nshow\n";
        var output = Game.Play(Game.Open(39) + moves);
        Assert.Contains("\"爱妃啊，咱们家一个朝东，一个朝西，这风水不合的！分手吧！\"", output);
    }

    [Fact]
    public void Level40LeavingTheQueenUnansweredWins()
    {
        var output = Game.Play(Game.Open(40) + "wait 16\nshow\n");
        Assert.Contains("\"你打字速度这么慢，怎么配得上我，分手！\"", output);
    }

    [Fact]
    public void Level40AnsweringAllFourQuestionsLoses()
    {
        // Answering all four questions loses, while the previous test wins by answering none
        // within 16 units.
        var output = Game.Play(Game.Open(40) + "click Button1A\nclick Button2A\nclick Button3A\nclick Button4A\nwait 1\nshow\n");
        Assert.Contains("LoseScene(Clone)", output);
        Assert.Contains("\"我就知道你最爱我了\"", output);
    }

    // A 2 s mono 44100 Hz 16-bit PCM WAV of a square wave with the given amplitude.
    static string Wav(string name, short amplitude)
    {
        // The file name includes name, so the loud and quiet files get separate paths; File.Create
        // overwrites any file left from an earlier run.
        var path = Path.Combine(Path.GetTempPath(), "level36-" + name + ".wav");
        // 44100 samples per second for 2 seconds.
        int samples = 88200;
        using (var w = new BinaryWriter(File.Create(path)))
        {
            w.Write("RIFF".ToCharArray());
            // The RIFF chunk size counts everything after this field: 36 header bytes plus samples
            // * 2 data bytes, 176436 here.
            w.Write(36 + samples * 2);
            // Writes the WAVE form type and the fmt chunk id together as 8 ASCII bytes; the 16
            // that follows is the fmt chunk's length.
            w.Write("WAVEfmt ".ToCharArray());
            w.Write(16);
            w.Write((short)1);
            w.Write((short)1);
            w.Write(44100);
            // The byte rate is 44100 samples per second times 2 bytes for one 16-bit channel; the
            // block align below is those same 2 bytes.
            w.Write(88200);
            w.Write((short)2);
            w.Write((short)16);
            w.Write("data".ToCharArray());
            // The data chunk length is two bytes for each 16-bit sample.
            w.Write(samples * 2);
            for (int i = 0; i < samples; i++)
            {
                // The sign flips every 50 samples, so one period is 100 samples, a 441 Hz square
                // wave at the given amplitude.
                w.Write((i / 50) % 2 == 0 ? amplitude : (short)-amplitude);
            }
        }
        return path;
    }
}
