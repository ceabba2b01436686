using Svelto.Context;
using UnityEngine;

internal sealed class DiagnosticsLogger : IWaitForFrameworkInitialization, IWaitForFrameworkDestruction
{
	private int _errorCount;
	private int _exceptionCount;
	private int _warningCount;

	void IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		Debug.Log("Platform " + Application.platform + ", " + SystemInfo.operatingSystem + ", " + SystemInfo.processorCount + " processors, " + SystemInfo.graphicsDeviceType + " " + SystemInfo.graphicsMemorySize + " MB");
		Application.logMessageReceivedThreaded += OnLogMessage;
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		Application.logMessageReceivedThreaded -= OnLogMessage;
		Debug.Log("Session logged " + _errorCount + " error(s), " + _exceptionCount + " exception(s), " + _warningCount + " warning(s)");
	}

	private void OnLogMessage(string condition, string stackTrace, LogType type)
	{
		switch (type)
		{
			case LogType.Error:
			case LogType.Assert:
				_errorCount++;
				break;
			case LogType.Exception:
				_exceptionCount++;
				break;
			case LogType.Warning:
				_warningCount++;
				break;
		}
	}
}
