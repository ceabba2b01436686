using Svelto.Ticker;

internal sealed class FrameworkTicker : ITickable
{
	float _elapsedTime;

	public void Tick(float deltaSec)
	{
		_elapsedTime += deltaSec;
	}
}
