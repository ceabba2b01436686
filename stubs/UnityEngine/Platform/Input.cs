// Stand-in for the Unity engine's Input.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Input
    {
        private struct PressState
        {
            public bool held;
            public int downFrame;
            public int upFrame;
        }

        private static readonly Dictionary<KeyCode, PressState> s_keys = new Dictionary<KeyCode, PressState>();
        private static readonly Dictionary<string, float> s_axes = new Dictionary<string, float>();
        private static Vector3 s_mousePosition;

        public static Vector3 mousePosition
        {
            get { return s_mousePosition; }
        }

        public static bool anyKeyDown
        {
            get
            {
                foreach (PressState state in s_keys.Values)
                {
                    if (IsDown(state))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public static void SetKey(KeyCode key, bool pressed)
        {
            PressState state;
            if (!s_keys.TryGetValue(key, out state))
            {
                state = Released();
            }
            s_keys[key] = Change(state, pressed);
        }

        public static void SetMouseButton(int button, bool pressed)
        {
            SetKey(KeyCode.Mouse0 + button, pressed);
        }

        public static void SetAxis(string axisName, float value)
        {
            s_axes[axisName] = value;
        }

        public static void SetMousePosition(Vector3 position)
        {
            s_mousePosition = position;
        }

        public static void ResetInputState()
        {
            s_keys.Clear();
            s_axes.Clear();
            s_mousePosition = Vector3.zero;
        }

        public static void ResetInputAxes()
        {
            s_keys.Clear();
            s_axes.Clear();
        }

        public static bool GetKey(KeyCode key)
        {
            PressState state;
            return s_keys.TryGetValue(key, out state) && state.held;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            PressState state;
            return s_keys.TryGetValue(key, out state) && IsDown(state);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            PressState state;
            return s_keys.TryGetValue(key, out state) && IsUp(state);
        }

        public static bool GetMouseButton(int button)
        {
            return GetKey(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return GetKeyDown(KeyCode.Mouse0 + button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return GetKeyUp(KeyCode.Mouse0 + button);
        }

        public static float GetAxis(string axisName)
        {
            float value;
            s_axes.TryGetValue(axisName, out value);
            return value;
        }

        private static PressState Released()
        {
            return new PressState { held = false, downFrame = -1, upFrame = -1 };
        }

        private static PressState Change(PressState state, bool pressed)
        {
            if (pressed && !state.held)
            {
                state.downFrame = EngineLoop.EndOfFrameTarget();
            }
            else if (!pressed && state.held)
            {
                state.upFrame = EngineLoop.EndOfFrameTarget();
            }
            state.held = pressed;
            return state;
        }

        private static bool IsDown(PressState state)
        {
            return state.held && state.downFrame == Time.frameCount;
        }

        private static bool IsUp(PressState state)
        {
            return !state.held && state.upFrame == Time.frameCount;
        }
    }
}
