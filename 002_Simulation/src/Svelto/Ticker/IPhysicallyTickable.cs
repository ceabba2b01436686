namespace Svelto.Ticker
{
	public interface IPhysicallyTickable : ITickableBase
	{
		void PhysicsTick(float deltaSec);
	}
}
