/*
 * Command that, after Inject receives a WeaponLoadoutData, reports that loadout's slot index and
 * descriptor as a removed item through the injected InventoryEvents service.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class ActionCommand: ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
	private WeaponLoadoutData loadout;

	private InventoryEvents actionService;

	public ActionCommand()
	{
	}

	[Inject]
	internal InventoryEvents ActionService
	{
		private get
		{
			return this.actionService;
		}
		set
		{
			this.actionService = value;
		}
	}

	public ICommand Inject(object dependency)
	{
		// The as cast leaves the field null for any other dependency type.
		this.loadout = dependency as WeaponLoadoutData;
		return this;
	}

	public void Execute()
	{
		this.ActionService.RaiseItemRemoved(this.loadout.slotIndex, this.loadout.descriptor);
	}
}
