internal sealed class cbu
{
	public readonly UIWidget button;

	public readonly int index;

	public readonly string playerName;

	public readonly MouseButton mouseButton;

	public cbu(UIWidget button, int index, string playerName, MouseButton mouseButton)
	{
		this.button = button;
		this.index = index;
		this.playerName = playerName;
		this.mouseButton = mouseButton;
	}
}
