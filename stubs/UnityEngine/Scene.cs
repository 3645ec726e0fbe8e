// Stand-in for Unity's player loop: the scene, the frame (input, event system, Start, Update, coroutines,
// OnGUI, destroys), Instantiate and Destroy. The player stand-in drives it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Scene
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static int frame;
        internal static double time;
        public static bool quit;

        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        // Empties the scene and the engine's state, for a new run of the player.
        public static void Reset()
        {
            roots.Clear();
            destroyQueue.Clear();
            routines.Clear();
            frame = 0;
            time = 0;
            quit = false;
            Input.Reset();
            EventSystem.Reset();
            Microphone.Reset();
            Resources.cache.Clear();
        }

        // Puts a new root object in the scene at the given screen point.
        public static GameObject AddRoot(string name, Vector3 position)
        {
            var go = new GameObject(name);
            go.transform.localPosition = position;
            roots.Add(go);
            return go;
        }

        public static IEnumerable<GameObject> Walk() => roots.ToList().SelectMany(r => r.transform.Subtree()).Select(t => t.gameObject);

        internal static MethodInfo Method(Type type, string name)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                var m = t.GetMethod(name, AnyInstance | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null)
                {
                    return m;
                }
            }
            return null;
        }

        internal static void Call(Component c, string name)
        {
            var m = Method(c.GetType(), name);
            if (m == null || c.destroyed)
            {
                return;
            }
            try
            {
                // A method that returns IEnumerator only builds its iterator here, so an
                // IEnumerator Start never runs, while Unity runs such a Start as a coroutine.
                m.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine($"error: {e.InnerException}");
            }
        }

        // Awake once, then OnEnable, for a component whose object has become active.
        internal static void Wake(Component c)
        {
            if (c is Behaviour b)
            {
                if (!b.awoken)
                {
                    b.awoken = true;
                    b.wokenFrame = frame;
                    Call(b, "Awake");
                }
                if (b.enabled)
                {
                    Call(b, "OnEnable");
                }
            }
        }

        // Wakes every component of an object that has just become active, and of its active children.
        internal static void Activate(GameObject go)
        {
            foreach (Component c in go.components.ToList())
            {
                if (go.activeInHierarchy)
                {
                    Wake(c);
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.active && go.activeInHierarchy)
                {
                    Activate(child.gameObject);
                }
            }
        }

        internal static GameObject Instantiate(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
            {
                if (pair.Value is Component c && !(c is Transform))
                {
                    Repoint(c, map);
                }
            }
            copy.transform.SetParent(parent);
            if (copy.activeInHierarchy)
            {
                Activate(copy);
            }
            return copy;
        }

        static GameObject Copy(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name) { active = original.active };
            map[original] = copy;
            map[original.transform] = copy.transform;
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.width = original.transform.width;
            copy.transform.height = original.transform.height;
            foreach (Component c in original.components.Skip(1).Where(c => !c.destroyed))
            {
                // Every field is copied, serialized or not, and lists and arrays stay shared with
                // the original and keep pointing at its objects, while Unity copies only
                // serialized fields and remaps references inside lists and arrays too.
                var clone = (Component)typeof(object).GetMethod("MemberwiseClone", AnyInstance).Invoke(c, null);
                clone.gameObject = copy;
                if (clone is Behaviour b)
                {
                    b.awoken = false;
                    b.started = false;
                }
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in original.transform.children)
            {
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        // Points the fields of a copied component that point into the copied hierarchy at the copies.
        static void Repoint(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(AnyInstance | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(c);
                    if (value is Object o && map.TryGetValue(o, out Object copy))
                    {
                        f.SetValue(c, copy);
                    }
                    else if (value is Events.UnityEvent e)
                    {
                        f.SetValue(c, e.Copy(map));
                    }
                }
            }
        }

        // Runs a coroutine to its next yield and sets when it goes on.
        internal static void Step(Coroutine r)
        {
            bool more;
            try
            {
                more = r.body.MoveNext();
            }
            catch (Exception e)
            {
                Console.WriteLine($"error: {e}");
                more = false;
            }
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.readyFrame = frame + 1;
            // Any other yielded value, a Coroutine or IEnumerator included, waits just one frame
            // here, while Unity waits for a yielded coroutine to finish.
            r.readyTime = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
        }

        static IEnumerable<Behaviour> Behaviours() =>
            Walk().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<Behaviour>()).ToList();

        // One frame: input, event system, Start, Update, coroutines, OnGUI, end-of-frame destroys.
        public static void Frame()
        {
            frame++;
            time = frame * (double)Time.deltaTime;
            EventSystem.Process();
            foreach (Behaviour b in Behaviours().Where(b => b.enabled && !b.started && b.wokenFrame < frame))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (Behaviour b in Behaviours().Where(b => b.started))
            {
                if (b.gameObject.activeInHierarchy && b.enabled)
                {
                    Call(b, "Update");
                }
            }
            foreach (Coroutine r in routines.ToList())
            {
                if (routines.Contains(r) && frame >= r.readyFrame && time >= r.readyTime - 1e-9 && !r.owner.destroyed)
                {
                    Step(r);
                }
            }
            // OnGUI runs once a frame here, while Unity calls it once for each GUI event, such as
            // layout and repaint, so several times a frame.
            foreach (Behaviour b in Behaviours().Where(b => b.enabled))
            {
                Call(b, "OnGUI");
            }
            foreach (Object o in destroyQueue.ToList())
            {
                DestroyNow(o);
            }
            destroyQueue.Clear();
            Input.EndFrame();
        }

        /// <summary>
        /// No OnDisable or OnDestroy is called here, unlike Unity, which calls them on the
        /// destroyed behaviours.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o is GameObject go)
            {
                foreach (Transform t in go.transform.Subtree().ToList())
                {
                    t.gameObject.destroyed = true;
                    t.gameObject.components.ForEach(c => c.destroyed = true);
                }
                go.transform.SetParent(null);
                roots.Remove(go);
                routines.RemoveAll(r => r.owner.destroyed);
            }
            else if (o is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                routines.RemoveAll(r => r.owner == c);
            }
        }
    }
}
