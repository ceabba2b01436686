internal abstract class SessionData
{
	private PlayerDataResult _session;

	public PlayerDataResult GetState()
	{
		return _session;
	}

	public string GetSessionName()
	{
		return _session != null ? _session.roomId : null;
	}

	public void Reset()
	{
		_session = null;
	}

	protected void StartSession(PlayerDataResult session)
	{
		_session = session;
	}
}
