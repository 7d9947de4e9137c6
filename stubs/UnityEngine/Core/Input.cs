// Stand-in for UnityEngine.Input (read side). The host feeds it through EngineHost.SetMousePosition/SetMouseButton/
// SetKey/SetAxis/SetAcceleration; a Down or Up flag is true during exactly the next frame after the change.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static Vector3 s_Mouse, s_MouseLastFrame, s_MouseDelta;
        static readonly Dictionary<int, bool> s_Buttons = new Dictionary<int, bool>();
        static readonly Dictionary<int, int> s_ButtonDown = new Dictionary<int, int>();
        static readonly Dictionary<int, int> s_ButtonUp = new Dictionary<int, int>();
        static readonly Dictionary<KeyCode, bool> s_Keys = new Dictionary<KeyCode, bool>();
        static readonly Dictionary<KeyCode, int> s_KeyDown = new Dictionary<KeyCode, int>();
        static readonly Dictionary<KeyCode, int> s_KeyUp = new Dictionary<KeyCode, int>();
        static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get { return s_Mouse; } }
        public static Vector3 acceleration { get; internal set; }
        public static bool multiTouchEnabled { get; set; } = true;

        public static bool GetMouseButton(int button) { return Get(s_Buttons, button); }
        public static bool GetMouseButtonDown(int button) { return IsThisFrame(s_ButtonDown, button); }
        public static bool GetMouseButtonUp(int button) { return IsThisFrame(s_ButtonUp, button); }
        public static bool GetKey(KeyCode key) { return Get(s_Keys, key); }
        public static bool GetKeyDown(KeyCode key) { return IsThisFrame(s_KeyDown, key); }
        public static bool GetKeyUp(KeyCode key) { return IsThisFrame(s_KeyUp, key); }

        // "Mouse X"/"Mouse Y" follow the pointer's movement over the last frame unless the host set them.
        public static float GetAxis(string axisName)
        {
            float v;
            // An axis the host never set gives 0 here, except "Mouse X" and "Mouse Y". Unity
            // throws an ArgumentException for an axis that is not set up in the input settings.
            if (s_Axes.TryGetValue(axisName, out v))
                return v;
            return axisName == "Mouse X" ? s_MouseDelta.x * 0.1f : axisName == "Mouse Y" ? s_MouseDelta.y * 0.1f : 0f;
        }

        static bool Get<T>(Dictionary<T, bool> d, T k) { bool v; return d.TryGetValue(k, out v) && v; }
        static bool IsThisFrame<T>(Dictionary<T, int> d, T k) { int f; return d.TryGetValue(k, out f) && f == Time.frameCount; }

        static void Change<T>(Dictionary<T, bool> state, Dictionary<T, int> down, Dictionary<T, int> up, T k, bool value)
        {
            if (Get(state, k) == value)
                return;
            state[k] = value;
            (value ? down : up)[k] = Time.frameCount + 1;
        }

        internal static void SetMousePosition(Vector3 p) { s_Mouse = p; }
        internal static void SetMouseButton(int button, bool down) { Change(s_Buttons, s_ButtonDown, s_ButtonUp, button, down); }
        internal static void SetKey(KeyCode key, bool down) { Change(s_Keys, s_KeyDown, s_KeyUp, key, down); }
        internal static void SetAxis(string name, float value) { s_Axes[name] = value; }

        internal static void BeginFrame()
        {
            s_MouseDelta = s_Mouse - s_MouseLastFrame;
            s_MouseLastFrame = s_Mouse;
        }

        internal static void Reset()
        {
            s_Mouse = s_MouseLastFrame = s_MouseDelta = Vector3.zero;
            acceleration = Vector3.zero;
            multiTouchEnabled = true;
            s_Buttons.Clear(); s_ButtonDown.Clear(); s_ButtonUp.Clear();
            s_Keys.Clear(); s_KeyDown.Clear(); s_KeyUp.Clear();
            s_Axes.Clear();
        }
    }
}
