using Svelto.Ticker;

internal sealed class MatchFlowController : ITickable
{
	float _elapsedTime;

	public void Tick(float deltaSec)
	{
		_elapsedTime += deltaSec;
	}
}
