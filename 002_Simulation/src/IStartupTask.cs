using System;

internal interface IStartupTask
{
	void SetDataReadyCallback(Action<SessionData> callback);
}
