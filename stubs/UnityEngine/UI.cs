// Stand-in for Unity's UI (Image, Text, InputField, Button, ScrollRect), its events (UnityEvent, UnityAction)
// and its event system: pointer hits on the topmost graphic, button clicks and drags.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        // The Inspector's persistent calls: a component and one of its public methods, or a GameObject to hide.
        internal readonly List<(Object target, string method)> persistent = new List<(Object, string)>();
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void RemoveAllListeners() => listeners.Clear();

        public void Invoke()
        {
            foreach (var (target, method) in persistent.ToList())
            {
                // A GameObject target is hidden here whatever method was named, while Unity calls
                // the named method, such as SetActive, with its stored argument; component methods
                // run only when they take no parameters.
                if (target is GameObject go && go != null)
                {
                    go.SetActive(false);
                }
                else if (target != null)
                {
                    Scene.Call((Component)target, method);
                }
            }
            foreach (UnityAction call in listeners.ToList())
            {
                call();
            }
        }

        // A copy for an instantiated object: persistent calls follow the copies, runtime listeners stay behind.
        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            copy.persistent.AddRange(persistent.Select(p => (map.TryGetValue(p.target, out Object t) ? t : p.target, p.method)));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }

    public class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite;
        public Type type;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class InputField : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }

    // Scrolls its content sideways; dragging it moves the content with the pointer.
    public class ScrollRect : Behaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public Transform content;
        float dragX;

        float Range => content.width - transform.width;

        // 0 puts the content's left edge on the view's left edge, 1 its right edge on the view's right edge.
        public float horizontalNormalizedPosition
        {
            get => Range <= 0 ? 0 : (Range / 2 - content.localPosition.x) / Range;
            set => content.localPosition = new Vector3(Range / 2 - value * Range, content.localPosition.y, content.localPosition.z);
        }

        public void OnBeginDrag(PointerEventData eventData) => dragX = eventData.pressPosition.x;

        /// <summary>
        /// The content moves without bound here, with no inertia or elastic edges, unlike Unity's
        /// ScrollRect, whose defaults keep it elastically in bounds and let it glide after release.
        /// </summary>
        public void OnDrag(PointerEventData eventData)
        {
            Vector3 p = content.localPosition;
            content.localPosition = new Vector3(p.x + (eventData.position.x - dragX) / Screen.scale, p.y, p.z);
            dragX = eventData.position.x;
        }

        public void OnEndDrag(PointerEventData eventData)
        {
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector3 position;
        public Vector3 pressPosition;
    }

    public interface IBeginDragHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public static class EventSystem
    {
        static GameObject pressed, dragged;
        static PointerEventData data;

        internal static void Reset()
        {
            pressed = dragged = null;
        }

        // The topmost (last drawn) active graphic that takes hits and whose rect holds the point; none off the screen.
        public static GameObject Raycast(Vector3 point) => point.x < 0 || point.x > Screen.width || point.y < 0 || point.y > Screen.height ? null : Scene.Walk().LastOrDefault(go =>
            go.activeInHierarchy && go.transform.width > 0 && go.components.OfType<Graphic>().Any(g => g.enabled && g.raycastTarget && !g.destroyed) &&
            Mathf.Abs(point.x - go.transform.position.x) <= go.transform.width * Screen.scale / 2 &&
            Mathf.Abs(point.y - go.transform.position.y) <= go.transform.height * Screen.scale / 2);

        static GameObject Nearest(GameObject go, System.Func<Component, bool> takes)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
            {
                if (t.gameObject.components.Any(c => !c.destroyed && takes(c)))
                {
                    return t.gameObject;
                }
            }
            return null;
        }

        static void Send<T>(GameObject go, System.Action<T> send)
        {
            foreach (T handler in go.components.Where(c => !c.destroyed && (!(c is Behaviour b) || b.enabled)).OfType<T>().ToList())
            {
                send(handler);
            }
        }

        internal static void Process()
        {
            Vector3 point = Input.mousePosition;
            if (Input.GetMouseButtonDown(0))
            {
                pressed = Raycast(point);
                dragged = null;
                data = new PointerEventData { position = point, pressPosition = point };
            }
            else if (Input.GetMouseButton(0) && pressed != null && !(point == data.position))
            {
                data.position = point;
                if (dragged == null)
                {
                    dragged = Nearest(pressed, c => c is IBeginDragHandler || c is IDragHandler || c is IEndDragHandler);
                    if (dragged != null)
                    {
                        Send<IBeginDragHandler>(dragged, h => h.OnBeginDrag(data));
                    }
                }
                if (dragged != null)
                {
                    Send<IDragHandler>(dragged, h => h.OnDrag(data));
                }
            }
            if (Input.GetMouseButtonUp(0) && pressed != null)
            {
                data.position = point;
                if (dragged != null)
                {
                    Send<IEndDragHandler>(dragged, h => h.OnEndDrag(data));
                }
                else if (Raycast(point) == pressed && pressed.activeInHierarchy)
                {
                    GameObject target = Nearest(pressed, c => c is Button b && b.enabled);
                    target?.GetComponent<Button>().onClick.Invoke();
                }
                pressed = dragged = null;
            }
        }
    }
}
