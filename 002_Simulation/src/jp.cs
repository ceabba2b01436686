internal sealed class jp
{
	private readonly InGameStatId _statType;

	private readonly uint _statValue;

	public jp(InGameStatId statType, uint statValue)
	{
		_statType = statType;
		_statValue = statValue;
	}

	public InGameStatId gvf()
	{
		return _statType;
	}

	public uint gvg()
	{
		return _statValue;
	}
}
