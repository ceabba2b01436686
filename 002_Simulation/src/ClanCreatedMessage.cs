internal sealed class ClanCreatedMessage
{
	private readonly ResultEntry[] _entries;

	public ClanCreatedMessage(ResultEntry[] entries)
	{
		_entries = entries;
	}

	public ResultEntry[] GetEntries()
	{
		return _entries;
	}
}
