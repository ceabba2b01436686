internal interface IScrollRoot : Svelto.SignalChain.IChainListener
{
}
