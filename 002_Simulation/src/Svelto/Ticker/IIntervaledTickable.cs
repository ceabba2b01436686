namespace Svelto.Ticker
{
	public interface IIntervaledTickable : ITickableBase
	{
		float interval { get; }

		void IntervaledTick();
	}
}
