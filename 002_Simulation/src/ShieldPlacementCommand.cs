using Simulation;
using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.Command.Dispatcher;
using Svelto.IoC;
using UnityEngine;

sealed class ShieldPlacementCommand : ICommand, IInjectableCommand, IInjectableCommand<object>
{
	[Inject] internal ShieldEntityFactory ShieldSpawner { private get; set; }

	[Inject] internal TargetingService PlayerIds { private get; set; }

	public ICommand Inject(object parameter)
	{
		_request = parameter as ShieldRequest;
		return this;
	}

	public void Execute()
	{
		if (PlayerIds.IsMe(TargetType.Player, _request.ownerId))
			return;

		_spawnData.Initialize(Vector3.zero, Vector3.zero, null, _request.position, _request.rotation, _request.ownerId, true, false);
		ShieldEntity shield = ShieldSpawner.Spawn(ObfuscatedStrings.GetString(1517135236), _spawnData, false);
		shield.gameObject.SetActive(true);
	}

	ShieldRequest _request;
	SpawnData _spawnData = new SpawnData();
}
