namespace Svelto.Observer
{
	public delegate void ObserverAction<DispatchType>(ref DispatchType parameter);
}
