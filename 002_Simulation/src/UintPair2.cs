/// <summary>
/// Immutable pair of uints set in the constructor: the first is the id argument and the second is
/// the playerId argument, read back with GetFirst and GetSecond.
/// </summary>
internal sealed class UintPair2
{
	public UintPair2(uint id, uint playerId)
    {
        SetFirst(id);
        SetSecond(playerId);
    }

    private void SetFirst(uint id)
	{
		_first = id;
	}

	public uint GetFirst()
	{
		return _first;
	}

	private void SetSecond(uint playerId)
	{
		_second = playerId;
	}

	public uint GetSecond()
	{
		return _second;
	}

	private uint _first;

	private uint _second;
}
