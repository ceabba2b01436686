using Simulation.Hardware.Weapons;
using Svelto.Command;
using Svelto.IoC;
using UnityEngine;

internal sealed class TeleportCommand : ICommand
{
	[Inject]
	internal TargetingService Targeting { private get; set; }

	[Inject]
	internal TargetLinkIndex TargetLinks { private get; set; }

	[Inject]
	internal RigidbodyLocator Rigidbodies { private get; set; }

	[Inject]
	internal ISpawnPointProvider SpawnPoints { private get; set; }

	public void Execute()
	{
		int playerId = Targeting.GetLocalPlayerId();
		int machineId = TargetLinks.GetSecondaryValue(TargetType.Player, playerId);
		Rigidbody rigidbody = Rigidbodies.GetRigidbody(TargetType.Player, machineId);
		if (rigidbody == null)
		{
			return;
		}

		SpawningPoint spawnPoint = SpawnPoints.GetNextSpawnPoint(Targeting.GetTeam(TargetType.Player, playerId));
		Transform spawnTransform = spawnPoint.transform;

		rigidbody.velocity = Vector3.zero;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.position = spawnTransform.position;
		rigidbody.rotation = spawnTransform.rotation;
		rigidbody.transform.position = spawnTransform.position;
		rigidbody.transform.rotation = spawnTransform.rotation;
	}
}
