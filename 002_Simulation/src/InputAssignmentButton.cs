internal static class InputAssignmentButton
{
	internal enum InputDevice
	{
		Keyboard,
		Mouse,
		Joystick
	}
}
