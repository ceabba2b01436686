/*
 * A target's rigidbody, its player, team and machine ids, and its horizontal radius.
 */
using UnityEngine;

public interface IPlayerTargetGameObjectComponent
{
	Rigidbody rigidBody { get; }

	int playerId { get; }

	int teamId { get; }

	int machineId { get; }

	float horizontalRadius { get; }
}
