using Svelto.ECS.Legacy;
using UnityEngine;

namespace Simulation
{
	internal sealed class MachineStunMonoBehaviour : MonoBehaviour, IMachineStunComponent
	{
		Dispatcher<IMachineStunComponent, int> _machineStunned;
		Dispatcher<IMachineStunComponent, int> _remoteMachineStunned;

		public bool stunned { get; set; }
		public float stunTimer { get; set; }
		public int stunningEmpLocator { get; set; }

		public Dispatcher<IMachineStunComponent, int> machineStunned { get { return _machineStunned; } }
		public Dispatcher<IMachineStunComponent, int> remoteMachineStunned { get { return _remoteMachineStunned; } }

		public MachineStunMonoBehaviour()
		{
			_machineStunned = new Dispatcher<IMachineStunComponent, int>(this);
			_remoteMachineStunned = new Dispatcher<IMachineStunComponent, int>(this);
		}
	}
}
