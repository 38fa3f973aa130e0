// Stand-in for UnityEngine's Input (engine stand-in; see README). The host sets buttons and axes;
// keys are buttons named after their KeyCode ("Escape", "Tab"), mouse buttons "Mouse0", "Mouse1"...
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Tab = 9,
        Escape = 27
    }

    public enum TouchPhase
    {
        Began = 0,
        Ended = 3
    }

    public struct Touch
    {
        public TouchPhase phase { get; set; }

        public Vector2 position { get; set; }
    }

    public class Input
    {
        private static readonly Dictionary<string, bool> s_Held = new Dictionary<string, bool>();
        private static readonly Dictionary<string, bool> s_HeldLastFrame = new Dictionary<string, bool>();
        private static readonly HashSet<string> s_Down = new HashSet<string>();
        private static readonly HashSet<string> s_Up = new HashSet<string>();
        private static readonly Dictionary<string, float> s_Axes = new Dictionary<string, float>();

        // ---- host-facing ----

        public static void SetButton(string name, bool down)
        {
            s_Held[name] = down;
        }

        public static void SetAxis(string name, float value)
        {
            s_Axes[name] = value;
        }

        // Called at the start of each frame: a change made since the last frame is "down"/"up" for this frame only.
        internal static void NewFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (var kv in s_Held)
            {
                bool before;
                s_HeldLastFrame.TryGetValue(kv.Key, out before);
                if (kv.Value && !before)
                {
                    s_Down.Add(kv.Key);
                }
                else if (!kv.Value && before)
                {
                    s_Up.Add(kv.Key);
                }
            }
            s_HeldLastFrame.Clear();
            foreach (var kv in s_Held)
            {
                s_HeldLastFrame[kv.Key] = kv.Value;
            }
        }

        // ---- Unity API ----

        public static bool GetButtonDown(string buttonName)
        {
            // A name that was never set gives false here, while Unity throws an ArgumentException
            // for a button that is not defined in its Input Manager.
            return s_Down.Contains(buttonName);
        }

        public static bool GetButtonUp(string buttonName)
        {
            return s_Up.Contains(buttonName);
        }

        public static float GetAxis(string axisName)
        {
            float v;
            // An axis that was never set reads 0 here, while Unity throws an ArgumentException for
            // an axis that is not set up in its Input Manager.
            return s_Axes.TryGetValue(axisName, out v) ? v : 0f;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return GetButtonDown(key.ToString());
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return GetButtonUp(key.ToString());
        }

        public static bool GetMouseButton(int button)
        {
            bool held;
            return s_Held.TryGetValue("Mouse" + button, out held) && held;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetButtonDown("Mouse" + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetButtonUp("Mouse" + button);
        }

        // No touch screen, mouse pointer or accelerometer here.
        public static int touchCount
        {
            get { return 0; }
        }

        public static Touch GetTouch(int index)
        {
            throw new ArgumentException("Index out of bounds.");
        }

        public static Vector3 mousePosition
        {
            get { return Vector3.zero; }
        }

        public static Vector3 acceleration
        {
            get { return Vector3.zero; }
        }
    }
}
