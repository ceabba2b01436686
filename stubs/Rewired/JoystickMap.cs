// Stand-in for Rewired's JoystickMap.
namespace Rewired
{
    public class JoystickMap : ControllerMap
    {
        public JoystickMap(int controllerId, int categoryId, int layoutId) : base(ControllerType.Joystick, controllerId, categoryId, layoutId)
        {
        }
    }
}
