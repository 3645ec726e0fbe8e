// Stand-in for Unity's object model: Object, GameObject, Component, Behaviour, MonoBehaviour and Transform,
// with the lifecycle (Awake, OnEnable, Start, Update, OnGUI) and coroutines started by name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name
        {
            get => objectName;
            set => objectName = value;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed;
            bool bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original, Transform parent) => Scene.Instantiate(original, parent);

        public static void Destroy(Object obj) => Scene.destroyQueue.Add(obj);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            components.Add(new Transform { gameObject = this });
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;

        public bool activeInHierarchy =>
            active && (transform.parentTF == null ? Scene.roots.Contains(this) : transform.parentTF.gameObject.activeInHierarchy);

        /// <summary>
        /// Only a plain name matches here, unlike Unity, where a name holding '/' is followed as a
        /// path down the hierarchy.
        /// </summary>
        public static GameObject Find(string name) =>
            Scene.Walk().FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value)
            {
                return;
            }
            bool was = activeInHierarchy;
            active = value;
            if (!was && activeInHierarchy)
            {
                Scene.Activate(this);
            }
            else if (was && !activeInHierarchy)
            {
                // Deactivating calls no OnDisable here, unlike Unity, which calls it on each
                // enabled behaviour that leaves the active hierarchy.
                Scene.routines.RemoveAll(r => r.owner.transform.IsUnder(transform));
            }
        }

        public T GetComponent<T>() => components.Where(c => !c.destroyed).OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T { gameObject = this };
            components.Add(c);
            if (activeInHierarchy)
            {
                Scene.Wake(c);
            }
            return c;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public override string name
        {
            get => gameObject.name;
            set => gameObject.name = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() =>
            transform.Subtree().Where(t => t.gameObject.activeInHierarchy)
                .SelectMany(t => t.gameObject.components.Where(c => !c.destroyed).OfType<T>()).ToArray();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value && !isEnabled && awoken && gameObject.activeInHierarchy)
                {
                    isEnabled = true;
                    Scene.Call(this, "OnEnable");
                }
                // Turning a behaviour off calls no OnDisable here, unlike Unity, which calls it
                // when an enabled behaviour on an active object is disabled.
                isEnabled = value;
            }
        }

        internal bool awoken;
        internal bool started;
        // The frame it woke in: like Unity, a behaviour made during a frame starts in the next one.
        internal int wokenFrame;
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(string methodName)
        {
            // A name with no such method throws here, and an inactive object still starts the
            // routine, while Unity logs an error in both cases and starts nothing.
            var method = Scene.Method(GetType(), methodName);
            var routine = new Coroutine { owner = this, name = methodName, body = (IEnumerator)method.Invoke(this, null) };
            Scene.routines.Add(routine);
            Scene.Step(routine);
            return routine;
        }

        public void StopCoroutine(string methodName) => Scene.routines.RemoveAll(r => r.owner == this && r.name == methodName);

        public void StopAllCoroutines() => Scene.routines.RemoveAll(r => r.owner == this);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal string name;
        internal IEnumerator body;
        internal int readyFrame;
        internal double readyTime;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Transform : Component
    {
        internal Transform parentTF;
        internal readonly List<Transform> children = new List<Transform>();

        // The size of the rect that pointer hits use, in canvas units (none: never hit).
        internal float width, height;

        public Transform parent => parentTF;
        public int childCount => children.Count;

        public Vector3 localPosition { get; set; }

        // World positions are screen pixels: the root stands where it is put, and every level below it is
        // scaled by the canvas scale.
        public Vector3 position
        {
            // Parent rotation plays no part here, unlike Unity, where a local offset is rotated
            // and scaled by every parent.
            get => parentTF == null ? localPosition : parentTF.position + localPosition * Screen.scale;
            set => localPosition = parentTF == null ? value : (value - parentTF.position) / Screen.scale;
        }

        public Quaternion localRotation { get; set; } = Quaternion.identity;

        public Quaternion rotation
        {
            get => parentTF == null ? localRotation : parentTF.rotation * localRotation;
            set
            {
                Quaternion p = parentTF == null ? Quaternion.identity : parentTF.rotation;
                localRotation = new Quaternion(-p.x, -p.y, -p.z, p.w) * value;
            }
        }

        public void Rotate(Vector3 eulers) => localRotation *= Quaternion.Euler(eulers);

        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null)
                {
                    return null;
                }
            }
            return t;
        }

        public void SetSiblingIndex(int index)
        {
            // A root object keeps its place here, unlike Unity, which reorders it among the
            // scene's roots.
            var list = parentTF == null ? null : parentTF.children;
            if (list == null)
            {
                return;
            }
            list.Remove(this);
            list.Insert(Math.Clamp(index, 0, list.Count), this);
        }

        internal void SetParent(Transform p)
        {
            parentTF?.children.Remove(this);
            parentTF = p;
            p?.children.Add(this);
        }

        internal bool IsUnder(Transform t)
        {
            for (Transform x = this; x != null; x = x.parentTF)
            {
                if (ReferenceEquals(x, t))
                {
                    return true;
                }
            }
            return false;
        }

        internal IEnumerable<Transform> Subtree()
        {
            yield return this;
            foreach (Transform c in children.ToList())
            {
                foreach (Transform t in c.Subtree())
                {
                    yield return t;
                }
            }
        }
    }
}
