// Stand-in for Rewired's ControllerElementType.
namespace Rewired
{
    public enum ControllerElementType
    {
        Axis,
        Button
    }
}
