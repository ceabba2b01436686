namespace Svelto.Ticker
{
	public interface ITickable : ITickableBase
	{
		void Tick(float deltaSec);
	}
}
