// Stands in for the Unity engine's Canvas and CanvasScaler: a root canvas lays its RectTransform over the screen
// (overlay: in screen pixels; camera: on the camera's plane at planeDistance), scaled by the scaler's factor.
// Nothing is drawn.
using System;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay = 0, ScreenSpaceCamera = 1, WorldSpace = 2 }

    [RequireComponent(typeof(RectTransform))]
    public sealed class Canvas : Behaviour
    {
        RenderMode mode;
        Camera cam;
        float distance = 100;
        public int sortingOrder;

        public RenderMode renderMode { get { return mode; } set { mode = value; Layout(); } }
        public Camera worldCamera { get { return cam; } set { cam = value; Layout(); } }
        public float planeDistance { get { return distance; } set { distance = value; Layout(); } }

        public bool isRootCanvas { get { return transform.parent == null || transform.parent.GetComponentInParent<Canvas>() == null; } }
        public Canvas rootCanvas { get { return isRootCanvas ? this : transform.parent.GetComponentInParent<Canvas>().rootCanvas; } }

        public float scaleFactor
        {
            get
            {
                UI.CanvasScaler scaler = GetComponent<UI.CanvasScaler>();
                return scaler != null ? scaler.Factor() : 1f;
            }
        }

        internal override void OnEngineAdded()
        {
            Layout();
        }

        // Lays out every root canvas that is not in world space.
        internal static void LayoutAll()
        {
            foreach (Canvas c in FindObjectsOfType<Canvas>())
            {
                c.Layout();
            }
        }

        internal void Layout()
        {
            RectTransform rt = transform as RectTransform;
            if (rt == null || !isRootCanvas || mode == RenderMode.WorldSpace)
            {
                return;
            }
            float s = scaleFactor;
            rt.Relayout(() =>
            {
                rt.anchorMin = Vector2.zero;
                rt.anchorMax = Vector2.zero;
                rt.pivot = new Vector2(0.5f, 0.5f);
                rt.sizeDelta = new Vector2(Screen.width / s, Screen.height / s);
            });
            if (mode == RenderMode.ScreenSpaceCamera && cam != null)
            {
                Vector3 top = cam.ViewportToWorldPoint(new Vector3(0.5f, 1, distance)), bottom = cam.ViewportToWorldPoint(new Vector3(0.5f, 0, distance));
                float unitsPerPixel = (top - bottom).magnitude / Screen.height;
                rt.position = cam.ViewportToWorldPoint(new Vector3(0.5f, 0.5f, distance));
                rt.rotation = cam.transform.rotation;
                rt.localScale = Vector3.one * unitsPerPixel * s;
            }
            else
            {
                rt.position = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
                rt.rotation = Quaternion.identity;
                rt.localScale = Vector3.one * s;
            }
        }

        // Where a world point of this canvas's rects shows on the screen.
        internal Vector2 ToScreen(Vector3 world)
        {
            Canvas root = rootCanvas;
            return root.mode != RenderMode.ScreenSpaceOverlay && root.cam != null ? (Vector2)root.cam.WorldToScreenPoint(world) : (Vector2)world;
        }
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(Canvas))]
    public class CanvasScaler : EventSystems.UIBehaviour
    {
        public enum ScaleMode { ConstantPixelSize = 0, ScaleWithScreenSize = 1, ConstantPhysicalSize = 2 }

        ScaleMode mode;
        Vector2 resolution = new Vector2(800, 600);
        float match;
        float factor = 1;

        public ScaleMode uiScaleMode { get { return mode; } set { mode = value; Relayout(); } }
        public Vector2 referenceResolution { get { return resolution; } set { resolution = value; Relayout(); } }
        public float matchWidthOrHeight { get { return match; } set { match = value; Relayout(); } }
        public float scaleFactor { get { return factor; } set { factor = value; Relayout(); } }

        // The scaler follows the screen every frame, and its canvas with it (a camera canvas follows its camera).
        void Update()
        {
            Relayout();
        }

        void Relayout()
        {
            Canvas canvas = GetComponent<Canvas>();
            if (canvas != null)
            {
                canvas.Layout();
            }
        }

        // Scale with screen size matches width or height on a logarithmic scale, as the engine's scaler does.
        internal float Factor()
        {
            if (mode != ScaleMode.ScaleWithScreenSize)
            {
                return factor;
            }
            float w = (float)Math.Log(Screen.width / resolution.x, 2), h = (float)Math.Log(Screen.height / resolution.y, 2);
            return (float)Math.Pow(2, w + (h - w) * match);
        }
    }
}
