/// <summary>
/// Mutable reference holder for one uint, so several callers can share and change it.
/// </summary>
internal sealed class UIntWrapper
{
	public UIntWrapper(uint value)
	{
		this.Value = value;
	}

	public uint Value;
}
