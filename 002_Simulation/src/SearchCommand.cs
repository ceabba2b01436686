using Svelto.Command;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class SearchCommand : ICommand
{
	string _name;

	[Inject]
	internal ServiceContainer RequestFactory { private get; set; }

	public SearchCommand SetData(string name)
	{
		_name = name;
		return this;
	}

	public void Execute()
	{
		RequestFactory.Create<crd, string>(_name).SetAnswer(new ServiceAnswer(ErrorReporter2.ShowError)).Execute();
	}
}
