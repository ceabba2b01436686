using UnityEngine;

public sealed class MouseClickInfo
{
	public readonly MouseButton button;
	public readonly MouseButtonState state;
	public readonly Vector3 position;

	public MouseClickInfo(MouseButton button, MouseButtonState state, Vector3 position)
	{
		this.button = button;
		this.state = state;
		this.position = position;
	}
}
