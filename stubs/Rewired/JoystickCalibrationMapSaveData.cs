// Stand-in for Rewired's JoystickCalibrationMapSaveData.
using System;

namespace Rewired
{
    public class JoystickCalibrationMapSaveData : CalibrationMapSaveData
    {
        public JoystickCalibrationMapSaveData(Joystick joystick) : base(ControllerType.Joystick, joystick.hardwareIdentifier)
        {
            joystickHardwareTypeGuid = joystick.hardwareTypeGuid;
        }

        public Guid joystickHardwareTypeGuid { get; private set; }
    }
}
