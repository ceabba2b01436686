/*
 * Command that raises a progress change on the tutorial event hub for the team of an injected
 * GameLostDependency.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ApplyDataCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
	private SerializableBase _data;

	[Inject]
	internal TutorialEventHub ItemService { private get; set; }

	public ICommand Inject(object data)
	{
		_data = data as SerializableBase;
		return this;
	}

	public void Execute()
	{
		// Inject must supply a GameLostDependency before Execute, because the data is cast to that
		// type here.
		ItemService.RaiseProgressChanged(((GameLostDependency)_data).TeamId, 8);
	}
}
