/*
 * Command that stores injected lobby room options and, on Execute, passes them to the injected
 * PlatformInfo's ahwl method. Inject must run first, or null is passed.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class BuildShortcutCommand : ICommand, IInjectableCommand<LobbyRoomOptions>
{
	private LobbyRoomOptions options;

	private PlatformInfo platformInfo;

	public BuildShortcutCommand()
	{
	}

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

	public ICommand Inject(LobbyRoomOptions a)
	{
		this.options = a;
		return this;
	}

	public void Execute()
	{
		this.CommandRunner.ahwl(this.options);
	}
}
