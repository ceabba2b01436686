namespace Svelto.Ticker
{
	public interface IEndOfFrameTickable : ITickableBase
	{
		void EndOfFrameTick(float deltaSec);
	}
}
