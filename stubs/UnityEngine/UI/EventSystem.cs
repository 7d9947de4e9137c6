// Stands in for the Unity engine's UnityEngine.EventSystems: the EventSystem's UI raycast over enabled graphics that
// are raycast targets (topmost first), the pointer event data and the handler interfaces. No input module runs.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerEnterHandler : IEventSystemHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler : IEventSystemHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public class UIBehaviour : MonoBehaviour
    {
        public virtual bool IsActive()
        {
            return isActiveAndEnabled;
        }
    }

    public class BaseEventData
    {
        public BaseEventData(EventSystem eventSystem)
        {
        }
    }

    public class PointerEventData : BaseEventData
    {
        public enum InputButton { Left = 0, Right = 1, Middle = 2 }

        public PointerEventData(EventSystem eventSystem) : base(eventSystem)
        {
        }

        public int pointerId;
        public Vector2 position;
        public Vector2 delta;
        public InputButton button;
        public RaycastResult pointerCurrentRaycast;
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
    }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }

        void OnEnable()
        {
            current = this;
        }

        void OnDisable()
        {
            if (current == this)
            {
                current = null;
            }
        }

        public bool IsPointerOverGameObject()
        {
            return IsPointerOverGameObject(-1);
        }

        public bool IsPointerOverGameObject(int pointerId)
        {
            List<RaycastResult> results = new List<RaycastResult>();
            RaycastAll(new PointerEventData(this) { pointerId = pointerId, position = Input.mousePosition }, results);
            return results.Count > 0;
        }

        // Every enabled graphic that is a raycast target on an enabled canvas and holds the position on the screen,
        // topmost first: higher canvas sorting order, then later in the hierarchy (drawn over the earlier ones).
        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            Canvas.LayoutAll();
            List<KeyValuePair<UI.Graphic, string>> hits = new List<KeyValuePair<UI.Graphic, string>>();
            Vector3[] corners = new Vector3[4];
            foreach (UI.Graphic g in FindObjectsOfType<UI.Graphic>())
            {
                Canvas canvas = g.canvas;
                if (!g.raycastTarget || g.rectTransform == null || canvas == null || !canvas.enabled)
                {
                    continue;
                }
                g.rectTransform.GetWorldCorners(corners);
                List<Vector2> quad = corners.Select(c => canvas.ToScreen(c)).ToList();
                if (Collider2D.InPolygon(quad, eventData.position))
                {
                    hits.Add(new KeyValuePair<UI.Graphic, string>(g, DrawOrder(canvas, g.transform)));
                }
            }
            foreach (KeyValuePair<UI.Graphic, string> h in hits.OrderByDescending(h => h.Value, System.StringComparer.Ordinal))
            {
                raycastResults.Add(new RaycastResult { gameObject = h.Key.gameObject });
            }
        }

        // A key that sorts by canvas order, then by place in the hierarchy (sibling indices from the root).
        static string DrawOrder(Canvas canvas, Transform t)
        {
            string path = "";
            for (; t != null; t = t.parent)
            {
                path = t.GetSiblingIndex().ToString("D6") + "." + path;
            }
            return (canvas.rootCanvas.sortingOrder + 1000000).ToString("D8") + "|" + path;
        }
    }
}
