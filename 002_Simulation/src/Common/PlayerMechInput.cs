using UnityEngine;

namespace Common
{
	internal sealed class PlayerMechInput : MechInputHandler
	{
		private readonly CubeDataProvider cubeData;

		private readonly ActionRegistry stunObserver;

		public PlayerMechInput(GameObject root, TargetHandlerRegistry machineRegistry, CubeVisual input, int groundMask, CubeDataProvider cubeData, ActionRegistry stunObserver)
			: base(root, machineRegistry, input, groundMask)
		{
			this.cubeData = cubeData;
			this.stunObserver = stunObserver;
		}

		public PlayerMechInput(GameObject root, TargetHandlerRegistry machineRegistry, CubeVisual input, int groundMask, ActionRegistry stunObserver)
			: this(root, machineRegistry, input, groundMask, null, stunObserver)
		{
		}
	}
}
