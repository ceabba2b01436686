/*
 * Execute opens the avatar selection screen through ScreenNavigator, which must be filled by
 * injection before Execute runs.
 */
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
		ScreenNavigator.OpenScreen(GuiScreens.AvatarSelection);
	}
}
