// Stand-in for the Unity player: puts a root Canvas at the screen centre with the named MonoBehaviour on it,
// runs one frame, then takes one command a line; frames pass only as the commands say, and `show` prints the
// active tree under the canvas (the stand-in for the screen).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class UnityPlayer
{
    static GameObject canvas;

    public static void Main(string[] args) => Run(args.Length > 0 ? args[0] : "GameController", Console.In);

    public static void Run(string script, TextReader input)
    {
        Scene.Reset();
        // The canvas sits at (360, 480) because this screen is a fixed 720 by 960, whereas a Unity
        // player's screen size comes from the device.
        canvas = Scene.AddRoot("Canvas", new Vector3(Screen.width / 2f, Screen.height / 2f, 0));
        Type type = typeof(GameController).Assembly.GetType(script) ?? throw new ArgumentException($"no script {script}");
        typeof(GameObject).GetMethod("AddComponent").MakeGenericMethod(type).Invoke(canvas, null);
        Scene.Frame();
        string line;
        while (!Scene.quit && (line = input.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
            {
                continue;
            }
            try
            {
                if (!Command(words))
                {
                    return;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IOException || e is IndexOutOfRangeException)
            {
                Console.WriteLine($"player: {e.Message}");
            }
        }
    }

    static bool Command(string[] w)
    {
        int at = 1;
        switch (w[0])
        {
            case "click":
                Vector3 p = Point(w, ref at);
                Pointer(p, true, false);
                Pointer(p, false, true);
                break;
            case "drag":
                Vector3 from = Point(w, ref at), to = Point(w, ref at);
                int steps = at < w.Length ? int.Parse(w[at]) : 10;
                Pointer(from, true, false);
                for (int i = 1; i <= steps; i++)
                {
                    Pointer(from + (to - from) * ((float)i / steps), false, false);
                }
                Pointer(to, false, true);
                break;
            case "down":
                Pointer(Point(w, ref at), true, false);
                break;
            case "move":
                Pointer(Point(w, ref at), false, false);
                break;
            case "up":
                Pointer(Input.mousePosition, false, true);
                break;
            case "key":
                Input.PressEscape();
                Scene.Frame();
                break;
            case "type":
                Find(w[1]).GetComponent<InputField>().text = string.Join(" ", w.Skip(2));
                Scene.Frame();
                break;
            case "mic":
                Microphone.Listen(w[1]);
                break;
            case "wait":
                // wait converts seconds to frames at a fixed 60 per second, so "wait 0.5" runs 30
                // frames; a Unity player's frame rate is not fixed.
                Frames((int)Math.Round(float.Parse(w[1], CultureInfo.InvariantCulture) * 60));
                break;
            case "frames":
                Frames(int.Parse(w[1]));
                break;
            case "show":
                Show(canvas.transform, 0);
                break;
            case "quit":
                return false;
            default:
                throw new ArgumentException($"unknown command {w[0]}");
        }
        return true;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Scene.quit; i++)
        {
            Scene.Frame();
        }
    }

    static void Pointer(Vector3 p, bool press, bool release)
    {
        if (!Scene.quit)
        {
            Input.Pointer(p, press, release);
            Scene.Frame();
        }
    }

    // X Y in screen pixels, or the name of an active object (the topmost of that name).
    static Vector3 Point(string[] w, ref int at)
    {
        if (float.TryParse(w[at], NumberStyles.Float, CultureInfo.InvariantCulture, out float x))
        {
            at += 2;
            return new Vector3(x, float.Parse(w[at - 1], CultureInfo.InvariantCulture), 0);
        }
        return Find(w[at++]).transform.position;
    }

    static GameObject Find(string name) =>
        Scene.Walk().LastOrDefault(go => go.name == name && go.activeInHierarchy) ?? throw new ArgumentException($"no active {name}");

    static void Show(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        if (!go.activeSelf)
        {
            return;
        }
        string line = $"{new string(' ', depth * 2)}{go.name} ({Math.Round(t.position.x)}, {Math.Round(t.position.y)})";
        if (go.GetComponent<Image>() is Image image && image.enabled && image.sprite != null)
        {
            line += $" [{image.sprite.name}]";
        }
        string text = go.GetComponent<Text>()?.text ?? go.GetComponent<InputField>()?.text;
        if (text != null)
        {
            line += $" \"{text}\"";
        }
        if (go.GetComponent<Graphic>() is Graphic g && g.color.a < 1)
        {
            line += $" alpha={g.color.a.ToString("0.00", CultureInfo.InvariantCulture)}";
        }
        if (go.GetComponent<Animator>() is Animator anim && anim.values.Count > 0)
        {
            line += " {" + string.Join(" ", anim.values.Select(v => $"{v.Key}={v.Value.ToString().ToLowerInvariant()}")) + "}";
        }
        Console.WriteLine(line);
        foreach (Transform child in t.children.ToList())
        {
            Show(child, depth + 1);
        }
    }
}
