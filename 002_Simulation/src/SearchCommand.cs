using Svelto.Command;
using Svelto.IoC;

internal sealed class SearchCommand : ICommand
{
	string _name;

	[Inject]
	internal ShortCutService ScreenService { private get; set; }

	public SearchCommand SetData(string name)
	{
		_name = name;
		return this;
	}

	public void Execute()
	{
		ScreenService.OpenScreen(GuiScreens.Social);
	}
}
