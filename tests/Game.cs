using System;
using System.IO;
using System.Linq;
using Xunit;

// The engine stand-in keeps one scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the player stand-in does: typed moves in, everything it prints out.
/// </summary>
public static class Game
{
    // Runs the player on a fresh scene with PlayerPrefs.txt seeded from prefs (null keeps the last run's).
    public static string Play(string moves, string prefs = "levelNumber=40", string script = "GameController")
    {
        if (prefs != null)
        {
            File.WriteAllText("PlayerPrefs.txt", prefs + "\n");
        }
        var output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            UnityPlayer.Run(script, new StringReader(moves));
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    // Moves that open level n from the start screen: Start, the right-arrow page clicks, LevelNButton, and the
    // frame in which the level starts.
    public static string Open(int n) =>
        "click StartButton\n" + string.Concat(Enumerable.Repeat("click RightPageButton\n", (n - 1) / 4)) + $"click Level{n}Button\nframes 1\n";

    // The screens that `show` printed, in order.
    public static string[] Screens(string output) => output.Split("Canvas (360, 480)").Skip(1).ToArray();
}
