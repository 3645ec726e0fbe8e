// Stand-in for Unity's prefab assets: reads a plain layout file (src/Resources/NAME.txt) into a prefab that is
// not in the scene. One object a line, two spaces of indent a level, `#` starts a comment line:
//     Name [x y [w h]] [inactive] [| Component field=value ...] [| Component ...]
// A Button's onClick=PATH:Component.Method,... lists its persistent calls (PATH `.` is the root);
// PATH:GameObject.SetActive(false) hides that object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
    internal static class Layout
    {
        static readonly Regex Token = new Regex("[^\\s\"=]+=\"[^\"]*\"|\"[^\"]*\"|\\S+");

        internal static GameObject Read(string file)
        {
            var stack = new List<GameObject>();
            var fields = new List<(Component component, string field, string value)>();
            GameObject root = null;
            foreach (string line in File.ReadAllLines(file))
            {
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int depth = (line.Length - line.TrimStart().Length) / 2;
                var parts = Split(Token.Matches(line).Select(m => m.Value).ToList());
                var head = parts[0];
                var go = new GameObject(head[0]);
                var numbers = head.Skip(1).Where(t => t != "inactive").Select(Number).ToList();
                go.active = !head.Contains("inactive");
                if (numbers.Count >= 2)
                {
                    go.transform.localPosition = new Vector3(numbers[0], numbers[1], 0);
                }
                if (numbers.Count >= 4)
                {
                    go.transform.width = numbers[2];
                    go.transform.height = numbers[3];
                }
                if (depth == 0)
                {
                    root = go;
                }
                else
                {
                    go.transform.SetParent(stack[depth - 1].transform);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                foreach (var part in parts.Skip(1))
                {
                    Type type = FindType(part[0]);
                    // A Transform part edits the object's existing transform rather than adding a
                    // second one, since a Unity object has exactly one.
                    var c = type == typeof(Transform) ? go.transform : (Component)Activator.CreateInstance(type);
                    if (c != go.transform)
                    {
                        c.gameObject = go;
                        go.components.Add(c);
                    }
                    foreach (string setting in part.Skip(1))
                    {
                        int eq = setting.IndexOf('=');
                        fields.Add((c, setting[..eq], setting[(eq + 1)..].Trim('"')));
                    }
                }
                if (go.GetComponent<Image>() is Image image)
                {
                    // Every Image gets a sprite named after its object even when the layout sets
                    // none, unlike Unity, where an Image with no sprite assigned has a null
                    // sprite.
                    image.sprite = new Sprite { name = go.name };
                }
            }
            // Settings are applied only after the whole file has been read, so a reference may
            // name an object that appears on a later line.
            foreach (var (component, field, value) in fields)
            {
                Set(root, component, field, value);
            }
            return root;
        }

        static List<List<string>> Split(List<string> tokens)
        {
            var parts = new List<List<string>> { new List<string>() };
            foreach (string t in tokens)
            {
                if (t == "|")
                {
                    parts.Add(new List<string>());
                }
                else
                {
                    parts[^1].Add(t);
                }
            }
            return parts;
        }

        static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

        static Type FindType(string name) =>
            AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && typeof(Component).IsAssignableFrom(t))
            ?? throw new InvalidDataException($"no component {name}");

        static void Set(GameObject root, Component c, string field, string value)
        {
            if (c is Button button && field == "onClick")
            {
                foreach (string call in value.Split(','))
                {
                    string[] pathAndMethod = call.Split(':');
                    string[] typeAndMethod = pathAndMethod[1].Split('.');
                    GameObject go = Find(root, pathAndMethod[0]);
                    Object target = typeAndMethod[0] == nameof(GameObject) ? go : go.components.First(x => x.GetType().Name == typeAndMethod[0]);
                    button.onClick.persistent.Add((target, typeAndMethod[1]));
                }
                return;
            }
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public;
            FieldInfo f = c.GetType().GetField(field, flags);
            PropertyInfo p = f == null ? c.GetType().GetProperty(field, flags) : null;
            Type type = f?.FieldType ?? p?.PropertyType ?? throw new InvalidDataException($"no field {field} on {c.GetType().Name}");
            object v = Value(root, type, value);
            if (f != null)
            {
                f.SetValue(c, v);
            }
            else
            {
                p.SetValue(c, v);
            }
        }

        static GameObject Find(GameObject root, string path) =>
            path == "." ? root : root.transform.Find(path)?.gameObject ?? throw new InvalidDataException($"no object {path} in {root.name}");

        static object Value(GameObject root, Type type, string value)
        {
            float[] n() => value.Split(',').Select(Number).ToArray();
            if (type == typeof(string))
            {
                return value;
            }
            if (type == typeof(bool))
            {
                return value == "true";
            }
            if (type == typeof(float) || type == typeof(int))
            {
                return Convert.ChangeType(Number(value), type);
            }
            if (type == typeof(Vector3))
            {
                return new Vector3(n()[0], n()[1], n()[2]);
            }
            if (type == typeof(Color))
            {
                return new Color(n()[0], n()[1], n()[2], n()[3]);
            }
            if (type == typeof(Sprite))
            {
                return new Sprite { name = value };
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            // A value starting with @ loads another prefab, such as @WinScene, rather than finding
            // an object inside this one.
            GameObject go = value.StartsWith("@") ? Resources.Load<GameObject>(value[1..]) : Find(root, value);
            return type == typeof(GameObject) ? go : go.components.First(type.IsInstanceOfType);
        }
    }
}
