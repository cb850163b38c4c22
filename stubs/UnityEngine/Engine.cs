// Stand-in for the Unity engine's frame clock, input devices and play mode (UnityEngine). The
// host (the example, a test) sets them: they are static, as in the engine.
using System.Collections.Generic;

namespace UnityEngine {
    public enum KeyCode { LeftAlt, LeftControl }

    public enum Space { World, Self }

    public static class Time {
        // Seconds since play started, and the length of the current frame.
        public static float time;
        public static float deltaTime;
    }

    public static class Application {
        public static bool isPlaying;
    }

    public static class Input {
        // What the host holds: axis values by name, and the buttons, keys and mouse buttons down.
        public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static readonly HashSet<string> buttons = new HashSet<string>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtons = new HashSet<int>();

        public static float GetAxis(string axisName) {
            float value;
            return axes.TryGetValue(axisName, out value) ? value : 0;
        }

        public static bool GetButton(string buttonName) { return buttons.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetMouseButton(int button) { return mouseButtons.Contains(button); }
    }
}
