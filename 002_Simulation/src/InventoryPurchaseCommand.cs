using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class InventoryPurchaseCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private TileFlagsSerializer inputData;

	[Inject]
	internal MachineInputDispatcher InputDispatcher { private get; set; }

	public ICommand Inject(object data)
	{
		inputData = data as TileFlagsSerializer;
		return this;
	}

	public void Execute()
	{
		InputDispatcher.ApplyInputs(inputData);
	}
}
