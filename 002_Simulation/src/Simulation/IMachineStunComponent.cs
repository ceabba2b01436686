using Svelto.ECS.Legacy;

namespace Simulation
{
	internal interface IMachineStunComponent
	{
		bool stunned { get; set; }
		float stunTimer { get; set; }
		int stunningEmpLocator { get; set; }
		Dispatcher<IMachineStunComponent, int> machineStunned { get; }
		Dispatcher<IMachineStunComponent, int> remoteMachineStunned { get; }
	}
}
