// Stand-in for Rewired's ControllerPollingInfo.
using UnityEngine;

namespace Rewired
{
    public struct ControllerPollingInfo
    {
        public ControllerPollingInfo(bool success, int playerId, int controllerId, ControllerType controllerType, ControllerElementType elementType, int elementIdentifierId, Pole axisPole, KeyCode keyboardKey)
        {
            this.success = success;
            this.playerId = playerId;
            this.controllerId = controllerId;
            this.controllerType = controllerType;
            this.elementType = elementType;
            this.elementIdentifierId = elementIdentifierId;
            this.axisPole = axisPole;
            this.keyboardKey = keyboardKey;
        }

        public bool success { get; private set; }

        public int playerId { get; private set; }

        public int controllerId { get; private set; }

        public ControllerType controllerType { get; private set; }

        public ControllerElementType elementType { get; private set; }

        public int elementIdentifierId { get; private set; }

        public Pole axisPole { get; private set; }

        public KeyCode keyboardKey { get; private set; }
    }
}
