// Stand-in for Rewired's Player.
using System.Collections.Generic;
using UnityEngine;

namespace Rewired
{
    public class Player
    {
        public sealed class MapHelper
        {
            private readonly List<ControllerMap> _maps = new List<ControllerMap>();

            public IList<ControllerMap> AllMaps
            {
                get { return _maps.AsReadOnly(); }
            }

            public void AddMap(ControllerMap map)
            {
                if (map != null && !_maps.Contains(map))
                {
                    _maps.Add(map);
                }
            }

            public ControllerMap GetFirstMapInCategory(ControllerType controllerType, int controllerId, string categoryName)
            {
                InputMapCategory category = ReInput.mapping.GetMapCategory(categoryName);
                if (category == null)
                {
                    return null;
                }
                return _maps.Find(map => map.controllerType == controllerType && map.controllerId == controllerId && map.categoryId == category.id);
            }
        }

        public sealed class ControllerHelper
        {
            private readonly List<Joystick> _joysticks = new List<Joystick>();
            private readonly MapHelper _maps = new MapHelper();
            private readonly Controller _mouse;
            private readonly Controller _keyboard;

            internal ControllerHelper(Controller mouse, Controller keyboard)
            {
                _mouse = mouse;
                _keyboard = keyboard;
            }

            public Controller Mouse
            {
                get { return _mouse; }
            }

            public Controller Keyboard
            {
                get { return _keyboard; }
            }

            public IList<Joystick> Joysticks
            {
                get { return _joysticks.AsReadOnly(); }
            }

            public MapHelper maps
            {
                get { return _maps; }
            }

            public void AddController(Joystick joystick)
            {
                if (joystick != null && !_joysticks.Contains(joystick))
                {
                    _joysticks.Add(joystick);
                }
            }

            public void RemoveController(Joystick joystick)
            {
                _joysticks.Remove(joystick);
            }
        }

        private sealed class ButtonState
        {
            public bool Pressed;
            public bool Pending;
            public int ChangedFrame = -1;
        }

        private readonly ControllerHelper _controllers;
        private readonly Dictionary<string, ButtonState> _buttons = new Dictionary<string, ButtonState>();
        private readonly Dictionary<string, float> _axes = new Dictionary<string, float>();

        public Player(int id, string name, Controller mouse, Controller keyboard)
        {
            this.id = id;
            this.name = name;
            _controllers = new ControllerHelper(mouse, keyboard);
        }

        public int id { get; private set; }

        public string name { get; private set; }

        public ControllerHelper controllers
        {
            get { return _controllers; }
        }

        public void SetButton(string actionName, bool pressed)
        {
            ButtonState state;
            if (!_buttons.TryGetValue(actionName, out state))
            {
                state = new ButtonState();
                _buttons[actionName] = state;
            }
            if (state.Pressed != pressed)
            {
                state.Pressed = pressed;
                state.Pending = true;
            }
        }

        public void SetAxis(string actionName, float value)
        {
            _axes[actionName] = value;
        }

        public bool GetButton(string actionName)
        {
            ButtonState state = Observe(actionName);
            return state != null && state.Pressed;
        }

        public bool GetButtonDown(string actionName)
        {
            ButtonState state = Observe(actionName);
            return state != null && state.Pressed && state.ChangedFrame == Time.frameCount;
        }

        public bool GetButtonUp(string actionName)
        {
            ButtonState state = Observe(actionName);
            return state != null && !state.Pressed && state.ChangedFrame == Time.frameCount;
        }

        public float GetAxis(string actionName)
        {
            float value;
            if (_axes.TryGetValue(actionName, out value))
            {
                return value;
            }
            return GetButton(actionName) ? 1f : 0f;
        }

        public float GetAxisRaw(string actionName)
        {
            return GetAxis(actionName);
        }

        internal void ResetInputState()
        {
            _buttons.Clear();
            _axes.Clear();
        }

        private ButtonState Observe(string actionName)
        {
            ButtonState state;
            if (actionName == null || !_buttons.TryGetValue(actionName, out state))
            {
                return null;
            }
            if (state.Pending)
            {
                state.Pending = false;
                state.ChangedFrame = Time.frameCount;
            }
            return state;
        }
    }
}
