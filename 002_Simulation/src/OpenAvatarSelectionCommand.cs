using Svelto.Command;

internal sealed class OpenAvatarSelectionCommand : ICommand
{
	[Svelto.IoC.Inject]
	internal ISessionContext Session
	{
		private get;
		set;
	}



    [Svelto.IoC.Inject]
	internal ShortCutService ScreenNavigator
	{
		private get;
		set;
	}


    public void Execute()
	{
		ScreenNavigator.__n804377c8a206b5ebe2ba9f5b(GuiScreens.AvatarSelection);
	}
}
