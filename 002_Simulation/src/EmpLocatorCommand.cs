using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

sealed class EmpLocatorCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject] internal bya LocatorDispatcher { private get; set; }

	public void Execute()
	{
		_locatorData.ownerId = _networkEventData.colorIndex;
		_locatorData.position = _networkEventData.position;
		LocatorDispatcher.Dispatch(ref _locatorData);
	}

	public ICommand Inject(object parameter)
	{
		_networkEventData = parameter as TransformSyncData;
		return this;
	}

	TransformSyncData _networkEventData;
	RemoteLocatorData _locatorData;
}
