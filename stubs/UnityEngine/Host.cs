// Stand-in for Unity's host services: Input, Screen, Time, Application, Debug, PlayerPrefs, Resources, GUI,
// sound (the speaker prints what it plays), Animator values and the microphone (a WAV file).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Input
    {
        internal static bool down, held, up, escape;

        public static Vector3 mousePosition { get; internal set; }

        // Where the pointer was last pressed.
        internal static Vector3 pressPosition;

        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
        public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && escape;

        // The player stand-in sets the pointer for the next frame: a press, a move or a release.
        public static void Pointer(Vector3 position, bool press, bool release)
        {
            mousePosition = position;
            if (press)
            {
                pressPosition = position;
            }
            down = press;
            up = release;
            held = press || (held && !release);
        }

        public static void PressEscape() => escape = true;

        internal static void EndFrame()
        {
            down = up = escape = false;
        }

        internal static void Reset()
        {
            down = held = up = escape = false;
            mousePosition = new Vector3(0, 0, 0);
        }
    }

    public static class Screen
    {
        public static int width => 720;
        public static int height => 960;

        // The canvas scale: the game is laid out for a screen 960 units high.
        internal static float scale => height / 960f;
    }

    public static class Time
    {
        public static float deltaTime => 1f / 60;
    }

    public static class Application
    {
        public static void Quit() => Scene.quit = true;

        public static void OpenURL(string url) => Console.WriteLine($"url: {url}");
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    // Kept in PlayerPrefs.txt in the working folder, one `key=value` a line.
    public static class PlayerPrefs
    {
        const string FileName = "PlayerPrefs.txt";

        static Dictionary<string, string> Read() => File.Exists(FileName)
            ? File.ReadAllLines(FileName).Where(l => l.Contains('=')).ToDictionary(l => l[..l.IndexOf('=')], l => l[(l.IndexOf('=') + 1)..])
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) =>
            Read().TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;

        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value.ToString(CultureInfo.InvariantCulture);
            File.WriteAllLines(FileName, prefs.Select(p => $"{p.Key}={p.Value}"));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

        // GameObjects come from Resources/NAME.txt next to the game; anything else is a blank placeholder.
        public static T Load<T>(string path) where T : Object
        {
            if (!cache.TryGetValue(typeof(T).Name + "/" + path, out Object asset))
            {
                string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
                asset = typeof(T) == typeof(GameObject) ? (File.Exists(file) ? Layout.Read(file) : null) : (Object)Activator.CreateInstance(typeof(T));
                if (asset != null)
                {
                    asset.name = path;
                }
                cache[typeof(T).Name + "/" + path] = asset;
            }
            return (T)asset;
        }
    }

    public static class GUI
    {
        // True in the frame of a click (the release) pressed and released inside the rect; GUI y runs down from the top.
        public static bool Button(Rect position, string text) =>
            Input.GetMouseButtonUp(0) && Inside(position, Input.pressPosition) && Inside(position, Input.mousePosition);

        static bool Inside(Rect position, Vector3 point) => position.Contains(point.x, Screen.height - point.y);
    }

    public class Sprite : Object
    {
    }

    public class AudioClip : Object
    {
        internal int frequency, samples;
        internal double startTime;

        // Fills data with the recorded samples from offsetSamples on, round the looping buffer.
        public bool GetData(float[] data, int offsetSamples)
        {
            int recorded = (int)((Scene.time - startTime) * frequency);
            for (int i = 0; i < data.Length; i++)
            {
                int slot = (offsetSamples + i) % samples;
                int index = recorded > slot ? slot + (recorded - 1 - slot) / samples * samples : -1;
                data[i] = index < 0 ? 0 : Microphone.Heard(startTime + (double)index / frequency);
            }
            return true;
        }
    }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) => Console.WriteLine($"sound: {clip.name}");
    }

    public class Animator : Behaviour
    {
        internal readonly SortedDictionary<string, bool> values = new SortedDictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;
    }

    // The microphone is a device: it hears a 16-bit PCM WAV file from the game time the player names it on.
    public static class Microphone
    {
        static float[] wav = new float[0];
        static int wavRate = 1;
        static double wavStart;
        static AudioClip recording;

        public static void Listen(string wavFile)
        {
            byte[] bytes = File.ReadAllBytes(wavFile);
            int channels = BitConverter.ToInt16(bytes, 22);
            wavRate = BitConverter.ToInt32(bytes, 24);
            int at = 12;
            while (at + 8 <= bytes.Length && System.Text.Encoding.ASCII.GetString(bytes, at, 4) != "data")
            {
                at += 8 + BitConverter.ToInt32(bytes, at + 4);
            }
            int count = Math.Min(BitConverter.ToInt32(bytes, at + 4), bytes.Length - at - 8) / 2 / channels;
            wav = new float[count];
            for (int i = 0; i < count; i++)
            {
                wav[i] = BitConverter.ToInt16(bytes, at + 8 + i * 2 * channels) / 32768f;
            }
            wavStart = Scene.time;
        }

        internal static float Heard(double t)
        {
            long i = (long)Math.Floor((t - wavStart) * wavRate);
            return i >= 0 && i < wav.Length ? wav[i] : 0;
        }

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = new AudioClip { name = "Microphone", frequency = frequency, samples = lengthSec * frequency, startTime = Scene.time };
            return recording;
        }

        public static int GetPosition(string deviceName) =>
            recording == null ? 0 : (int)((Scene.time - recording.startTime) * recording.frequency) % recording.samples;

        internal static void Reset()
        {
            wav = new float[0];
            recording = null;
        }
    }
}
