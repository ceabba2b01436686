internal sealed class IStateMachine
{
	private uint _sessionValue;

	public void pxp(uint value)
	{
		_sessionValue = value;
	}
}
