internal sealed class StatEntry
{
	private readonly InGameStatId _statType;

	private readonly uint _statValue;

	public StatEntry(InGameStatId statType, uint statValue)
	{
		_statType = statType;
		_statValue = statValue;
	}

	public InGameStatId GetStatId()
	{
		return _statType;
	}

	public uint GetValue()
	{
		return _statValue;
	}
}
