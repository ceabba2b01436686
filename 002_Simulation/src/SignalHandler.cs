internal sealed class SignalHandler : ISignalHandler
{
	private readonly SignalObserver _observer;

	public SignalHandler(SignalObserver observer)
	{
		_observer = observer;
	}
}
