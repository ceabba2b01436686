/*
 * Command whose Inject ignores its argument and returns itself, and whose Execute does nothing, so
 * running it has no effect.
 */
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;

internal sealed class NoOpCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	private CubeCountService firstService;

	private TargetHandlerRegistry secondService;

	private CommandBuilder thirdService;

	[Inject]
	public CubeCountService FirstService
	{
		private get
		{
			return firstService;
		}
		set
		{
			firstService = value;
		}
	}

	[Inject]
	public TargetHandlerRegistry SecondService
	{
		private get
		{
			return secondService;
		}
		set
		{
			secondService = value;
		}
	}

	[Inject]
	public CommandBuilder ThirdService
	{
		private get
		{
			return thirdService;
		}
		set
		{
			thirdService = value;
		}
	}

	/// <summary>
	/// Returning this lets a caller chain Execute straight after Inject.
	/// </summary>
	public ICommand Inject(object value)
	{
		return this;
	}

	public void Execute()
	{
	}
}
