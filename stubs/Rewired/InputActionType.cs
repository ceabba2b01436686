// Stand-in for Rewired's InputActionType.
namespace Rewired
{
    public enum InputActionType
    {
        Axis,
        Button
    }
}
