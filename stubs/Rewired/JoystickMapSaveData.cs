// Stand-in for Rewired's JoystickMapSaveData.
using System;

namespace Rewired
{
    public class JoystickMapSaveData : ControllerMapSaveData
    {
        public JoystickMapSaveData(Joystick joystick, JoystickMap map) : base(joystick, map)
        {
            joystickHardwareTypeGuid = joystick.hardwareTypeGuid;
        }

        public Guid joystickHardwareTypeGuid { get; private set; }
    }
}
