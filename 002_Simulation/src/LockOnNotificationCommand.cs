using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class LockOnNotificationCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private ItemSerializable lockData;

	[Inject]
	internal RocketLockTracker LockTracker { private get; set; }

	public ICommand Inject(object data)
	{
		lockData = data as ItemSerializable;
		return this;
	}

	public void Execute()
	{
		LockTracker.OnWeaponFired(lockData.Rarity, lockData.Tier, lockData.Level, lockData.Tint, lockData.Category);
	}
}
