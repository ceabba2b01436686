namespace Svelto.SignalChain
{
	public interface IChainRoot : IChainListener
	{
	}
}
