/// <summary>
/// In single-player, pausing sets Time.timeScale to 0.00001 rather than 0, and unpausing sets it to
/// 1. In multiplayer the time scale is never changed.
/// </summary>
internal sealed class TimeScaleController : PauseStateService
{
    public void SetPaused(bool isPaused)
	{
		if(PlatformInfo.IsMultiplayer() == false)
		{
			if(isPaused)
				UnityEngine.Time.timeScale = 0.00001f;
			else
				UnityEngine.Time.timeScale = 1f;
		}
	}
}
