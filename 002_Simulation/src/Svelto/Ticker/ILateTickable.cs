namespace Svelto.Ticker
{
	public interface ILateTickable : ITickableBase
	{
		void LateTick(float deltaSec);
	}
}
