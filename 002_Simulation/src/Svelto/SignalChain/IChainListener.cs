namespace Svelto.SignalChain
{
	public interface IChainListener
	{
		void Listen(object message);
	}
}
