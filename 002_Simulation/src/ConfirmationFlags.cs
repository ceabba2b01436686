/// <summary>
/// Holds six permission flags: fire, move, jump, crouch, reload and swap. The parameterless
/// constructor leaves all six true, and the other constructor sets each flag from its argument.
/// </summary>
internal sealed class ConfirmationFlags
{
	public ConfirmationFlags()
	{
	}

	public ConfirmationFlags(bool allowFire, bool allowMove, bool allowJump, bool allowCrouch, bool allowReload, bool allowSwap)
	{
		this.allowFire = allowFire;
		this.allowMove = allowMove;
		this.allowJump = allowJump;
		this.allowCrouch = allowCrouch;
		this.allowReload = allowReload;
		this.allowSwap = allowSwap;
	}

	public bool allowFire = true;

	public bool allowMove = true;

	public bool allowJump = true;

	public bool allowCrouch = true;

	public bool allowReload = true;

	public bool allowSwap = true;
}
