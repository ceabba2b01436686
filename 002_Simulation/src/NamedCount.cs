/// <summary>
/// Pairs a string name with an unsigned count, held as two public mutable fields set by the
/// constructor.
/// </summary>
internal sealed class NamedCount
{
	public NamedCount(string s, uint i)
	{
		this.name = s;
		this.count = i;
	}

	public string name;

	public uint count;
}
