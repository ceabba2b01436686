/*
 * When executed, dispatches the Amount of the EnergyModuleData passed to Inject as an int through
 * the injected observable.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class EnergyModuleCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject]
	internal IntObservable5 CommandDispatcher
	{
		private get
		{
			return this.commandDispatcher;
		}
		set
		{
			this.commandDispatcher = value;
		}
	}

	public void Execute()
	{
		int arg = this.moduleData.Amount;
		this.CommandDispatcher.Dispatch(ref arg);
	}

	public ICommand Inject(object obj)
	{
		// The as-cast stores null for any other argument type, so Inject with module data must
		// come before Execute.
		this.moduleData = (obj as EnergyModuleData);
		return this;
	}

	private EnergyModuleData moduleData;

	private IntObservable5 commandDispatcher;
}
