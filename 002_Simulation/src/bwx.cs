using Svelto.Command;
using Svelto.IoC;

internal sealed class bwx : ICommand
{
	private PlatformInfo platformInfo;

	[Inject]
	public PlatformInfo CommandRunner
	{
		get
		{
			return this.platformInfo;
		}
		private set
		{
			this.platformInfo = value;
		}
	}

	public void Execute()
	{
		this.CommandRunner.SwitchWorld(WorldSwitchMode.GarageMode);
	}
}
