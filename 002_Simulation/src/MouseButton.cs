/// <summary>
/// Mouse buttons, and the states a button press can be in.
/// </summary>
public enum MouseButton
{
	LEFT,
	RIGHT,
	MIDDLE
}

public enum MouseButtonState
{
	UP,
	DOWN,
	CLICK,
	DOUBLE_CLICK,
	DRAG
}
