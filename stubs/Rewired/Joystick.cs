// Stand-in for Rewired's Joystick.
using System;

namespace Rewired
{
    public class Joystick : Controller
    {
        public Joystick(int id, string name, string hardwareIdentifier, Guid hardwareTypeGuid) : base(id, name, ControllerType.Joystick, hardwareIdentifier)
        {
            this.hardwareTypeGuid = hardwareTypeGuid;
        }

        public Guid hardwareTypeGuid { get; private set; }
    }
}
