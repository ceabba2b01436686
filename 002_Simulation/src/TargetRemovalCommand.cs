/*
 * Command that raises a tier change for a team ID when the targeting service reports that ID as
 * the local player.
 */
using Svelto.Command;

internal sealed class TargetRemovalCommand : ICommand, Svelto.Command.Dispatcher.IInjectableCommand, IInjectableCommand<object>
{
	public ICommand Inject(object target)
	{
		// as leaves request null for any other type. Execute reads request.TeamId, so Inject must
		// first receive a GameLostDependency.
		this.request = (target as GameLostDependency);
		return this;
	}
	
	[Svelto.IoC.Inject]
	internal TargetingService TargetTable
	{
		private get
		{
			return this.targetTable;
		}
		set
		{
			this.targetTable = value;
		}
	}
	
	[Svelto.IoC.Inject]
	internal TutorialEventHub TargetRemover
	{
		private get
		{
			return this.targetRemover;
		}
		set
		{
			this.targetRemover = value;
		}
	}
	
	public void Execute()
	{
		if (this.TargetTable.IsMe(Simulation.Hardware.Weapons.TargetType.Player, this.request.TeamId))
		{
			this.TargetRemover.RaiseTierChanged(this.request.TeamId);
		}
	}

	internal GameLostDependency request;

	private TargetingService targetTable;
	
	private TutorialEventHub targetRemover;
}
