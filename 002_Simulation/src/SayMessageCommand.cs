using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class SayMessageCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private HardwareTargetPacket healData;

	[Inject]
	internal ShotProcessor Ballistics { private get; set; }

	public ICommand Inject(object data)
	{
		healData = data as HardwareTargetPacket;
		return this;
	}

	public void Execute()
	{
		if (healData.targets != null && healData.targets.Count > 0)
		{
			Ballistics.ProcessShots(healData.targets, healData.weaponId, healData.targetType);
		}
	}
}
