using Svelto.Observer;
using UnityEngine;

namespace Common
{
	internal sealed class PlayerMechInput : MechInputHandler
	{
		private readonly ActionRegistry stunObserver;

		public PlayerMechInput(GameObject root, TargetHandlerRegistry machineRegistry, CubeVisual input, int groundMask, CubeDataProvider cubeData, ActionRegistry stunObserver)
			: base(root, machineRegistry, input, groundMask)
		{
			this.stunObserver = stunObserver;
		}

		public PlayerMechInput(GameObject root, TargetHandlerRegistry machineRegistry, CubeVisual input, int groundMask, ActionRegistry stunObserver)
			: this(root, machineRegistry, input, groundMask, null, stunObserver)
		{
		}

		public override void Initialize(int entityId)
		{
			base.Initialize(entityId);
			if (this.stunObserver != null)
			{
				this.stunObserver.AddAction(new ObserverAction<MachineStunnedData>(this.OnMachineStunned));
			}
		}

		private void OnMachineStunned(ref MachineStunnedData data)
		{
			if (data.machineId == this.entityId)
			{
				this.SetActive(!data.isStunned);
			}
		}
	}
}
