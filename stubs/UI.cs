// Stand-in for the Unity engine, not the engine: UI controls and their events, pointer events
// from touches, scene switching and a navigation agent that walks straight to its destination.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
    public class RectTransform : Transform
    {
        /// <summary>The rectangle around the pivot, which stands at position in screen pixels.</summary>
        public Rect rect;
    }

    public static class RectTransformUtility
    {
        /// <summary>For an overlay canvas: the screen point relative to the rectangle's pivot.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            // The cam argument is ignored here, and so are the rectangle's rotation and scale.
            // Unity uses the camera for camera-space and world-space canvases, and it returns
            // false when the screen ray misses the rectangle's plane.
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) => listeners.Add(call);
        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0);
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic { }

    public class Toggle : MonoBehaviour
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        private bool on = true;

        /// <summary>Raises onValueChanged when the value changes.</summary>
        public bool isOn
        {
            get => on;
            set { if (on != value) { on = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Slider : MonoBehaviour
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        private float current;

        public float value
        {
            get => current;
            // Unity's Slider clamps the value to its minValue and maxValue, which default to 0 and
            // 1, and rounds it when wholeNumbers is set. This stub keeps any value given.
            set { if (current != value) { current = value; onValueChanged.Invoke(value); } }
        }
    }

    public class Dropdown : MonoBehaviour
    {
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        private int current;

        public int value
        {
            get => current;
            set { if (current != value) { current = value; onValueChanged.Invoke(value); } }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public int pointerId;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }

    /// <summary>Hands each touch to the scripts whose RectTransform holds it: down when it begins, drag when it moves, up when it ends.</summary>
    public static class EventSystem
    {
        internal static readonly Dictionary<int, GameObject> pressed = new Dictionary<int, GameObject>();

        internal static void Step()
        {
            foreach (Touch touch in Input.all)
            {
                var data = new PointerEventData { position = touch.position, pointerId = touch.fingerId };
                if (touch.phase == TouchPhase.Began)
                {
                    pressed.Remove(touch.fingerId);
                    // A touch goes to the last RectTransform in Engine.Live order whose rectangle
                    // holds it. Nothing checks raycast targets or sorting order. Unity instead
                    // raycasts through the canvases and picks the topmost hit.
                    foreach (Component c in Engine.Live())
                        if (c is RectTransform rt && RectTransformUtility.ScreenPointToLocalPointInRectangle(rt, touch.position, null, out Vector2 local) && rt.rect.Contains(local))
                            pressed[touch.fingerId] = c.gameObject;
                }
                if (!pressed.TryGetValue(touch.fingerId, out GameObject target) || !target.activeInHierarchy) continue;
                foreach (Component c in target.components.ToArray())
                {
                    if (touch.phase == TouchPhase.Began && c is IPointerDownHandler down) down.OnPointerDown(data);
                    // Every Moved touch raises OnDrag here. Unity sends OnDrag only once the
                    // pointer has passed the drag threshold.
                    if (touch.phase == TouchPhase.Moved && c is IDragHandler drag) drag.OnDrag(data);
                    if (touch.phase == TouchPhase.Ended && c is IPointerUpHandler up) up.OnPointerUp(data);
                }
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) pressed.Remove(touch.fingerId);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static string active = "", loading;

        public static Scene GetActiveScene() => new Scene { name = active };

        /// <summary>At the end of the frame the named scene becomes the active one and the old scene's objects go.</summary>
        public static void LoadScene(string sceneName) => loading = sceneName;

        internal static void EndFrame()
        {
            if (loading == null) return;
            foreach (GameObject o in Engine.objects.ToArray()) Object.Destroy(o);
            active = loading;
            loading = null;
        }

        internal static void Reset()
        {
            active = "";
            loading = null;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks straight toward its destination, turning to face it, and stops within stoppingDistance. No navmesh.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        private Vector3? destination;

        /// <summary>0 before any destination is set.</summary>
        public float remainingDistance => destination.HasValue ? Vector3.Distance(transform.position, destination.Value) : 0f;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal override void Tick()
        {
            if (!destination.HasValue) return;
            Vector3 toward = destination.Value - transform.position;
            float distance = toward.magnitude;
            float move = speed * Time.deltaTime;
            if (distance <= stoppingDistance) return;
            if (move >= distance - 1e-3f) { transform.position = destination.Value; return; }
            transform.rotation = Quaternion.LookRotation(toward);
            transform.position += toward / distance * move;
        }
    }
}
