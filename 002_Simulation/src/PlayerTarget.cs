/*
 * Holds a player's targeting data: its rigidbody, player, team and machine ids, and horizontal
 * radius. Everything is set once in the constructor through private setters and exposed only
 * through read-only properties, so a target never changes after it is built.
 */
using UnityEngine;

/// <summary>
/// Basic IPlayerTargetGameObjectComponent
/// </summary>
internal sealed class PlayerTarget : IPlayerTargetGameObjectComponent
{
    /// <summary>
    /// The arguments are stored as given; nothing is checked, so a null rigidbody is kept as null.
    /// </summary>
    public PlayerTarget(Rigidbody rigidBody, int playerId, int teamID, int machineId, float horizontalRadius)
	{
		SetRigidBody(rigidBody);
		SetPlayerId(playerId);
		SetTeamId(teamID);
		SetMachineId(machineId);
		SetHorizontalRadius(horizontalRadius);
	}

    public Rigidbody rigidBody
	{
		get
		{
			return _rigidBody;
		}
	}

	private void SetRigidBody(Rigidbody value)
	{
		_rigidBody = value;
	}



    public int playerId
	{
		get
		{
			return _playerId;
		}
	}

	private void SetPlayerId(int value)
	{
		_playerId = value;
	}



    public int teamId
	{
		get
		{
			return _teamId;
		}
	}

	private void SetTeamId(int value)
	{
		_teamId = value;
	}



    public int machineId
	{
		get
		{
			return _machineId;
		}
	}

	private void SetMachineId(int value)
	{
		_machineId = value;
	}



    public float horizontalRadius
	{
		get
		{
			return _horizontalRadius;
		}
	}

	private void SetHorizontalRadius(float value)
	{
		_horizontalRadius = value;
	}



    private Rigidbody _rigidBody;

    private int _playerId;

    private int _teamId;

    private int _machineId;

    private float _horizontalRadius;
}
