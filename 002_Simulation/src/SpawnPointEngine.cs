/*
 * Picks a respawn point for the player's team whenever the target observer fires, and sends it as
 * a FreeRespawnPoint network event indexed by team. The node callbacks keep the lists of AI agents
 * and cube nodes and the single player target up to date. SendRespawnPoint reads the player's team
 * and finds that team's game data among the cube nodes. It then takes the first spawn point with
 * no agent or player nearby, or a random one if none is free. The observer action is added in the
 * constructor and removed when the framework is destroyed.
 */
using System;
using Network.Events;
using Simulation.SinglePlayer;
using Svelto.Context;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.IoC;
using UnityEngine;

internal sealed class SpawnPointEngine : IWaitForFrameworkDestruction, IEngine, INodesEngine, INodeEngine<INode>
{
	private PlayerTargetNode _playerTarget;
	private TargetObserver _targetObserver;
	/// <summary>
	/// Filled and emptied by Add and Remove; the order is not kept, because removal is unordered.
	/// </summary>
	private FasterList<AIAgentDataComponentsNode> _agents = new FasterList<AIAgentDataComponentsNode>();
	private FasterList<CubeNode> _cubeNodes = new FasterList<CubeNode>();

	public SpawnPointEngine(TargetObserver targetObserver)
	{
		this._targetObserver = targetObserver;
		this._targetObserver.AddAction(new Action(this.SendRespawnPoint));
	}
	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		this._targetObserver.RemoveAction(new Action(this.SendRespawnPoint));
	}
	Type[] INodesEngine.AcceptedNodes()
	{
		return new Type[]
		{
			typeof(AIAgentDataComponentsNode),
			typeof(PlayerTargetNode),
			typeof(CubeNode)
		};
	}
	void INodeEngine<INode>.Add(INode node)
	{
		bool flag = node is AIAgentDataComponentsNode;
		if (flag)
		{
			this._agents.Add(node as AIAgentDataComponentsNode);
		}
		else
		{
			bool flag2 = node is CubeNode;
			if (flag2)
			{
				this._cubeNodes.Add(node as CubeNode);
			}
			else
			{
				bool flag3 = node is PlayerTargetNode;
				if (flag3)
				{
					// Only one player target is held: a later one replaces it, and removing any
					// player target clears it.
					this._playerTarget = (node as PlayerTargetNode);
				}
			}
		}
	}
	void INodeEngine<INode>.Remove(INode node)
	{
		bool flag = node is AIAgentDataComponentsNode;
		if (flag)
		{
			this._agents.UnorderredRemove(node as AIAgentDataComponentsNode);
		}
		else
		{
			bool flag2 = node is CubeNode;
			if (flag2)
			{
				this._cubeNodes.UnorderredRemove(node as CubeNode);
			}
			else
			{
				bool flag3 = node is PlayerTargetNode;
				if (flag3)
				{
					this._playerTarget = null;
				}
			}
		}
	}
	[Inject]
	public NetworkEventDispatcher NetworkEventSender { get; set; }

	private void SendRespawnPoint()
	{
		int num = this._playerTarget.playerTargetGameObjectComponent.teamId;
		GameData gameData = this.FindGameData(num);
		SpawningPoint spawningPoint = this.ChooseSpawnPoint(gameData);
		TransformSnapshot value = new TransformSnapshot(spawningPoint.transform.position, spawningPoint.transform.rotation, num);
		this.NetworkEventSender.SendIndexed(NetworkEvent.FreeRespawnPoint, num, value);
	}
	private GameData FindGameData(int teamId)
	{
		// The first cube node whose data matches the team is used; null is returned when none
		// matches.
		for (int i = 0; i < this._cubeNodes.Count; i++)
		{
			GameData cubeData = this._cubeNodes[i].cubeData;
			bool flag = cubeData.GetTeamId() == teamId;
			if (flag)
			{
				return cubeData;
			}
		}
		return null;
	}
	private SpawningPoint ChooseSpawnPoint(GameData gameData)
	{
		// Points are tried in array order, so the earliest free one is preferred.
		for (int i = 0; i < gameData.GetSpawnPoints().Length; i++)
		{
			SpawningPoint spawningPoint = gameData.GetSpawnPoints()[i];
			bool flag = this.IsSpawnPointFree(spawningPoint);
			if (flag)
			{
				return spawningPoint;
			}
		}
		// When every point is occupied, one is picked at random from all of them.
		System.Random random = new System.Random(DateTime.UtcNow.Millisecond);
		int num = random.Next(0, gameData.GetSpawnPoints().Length);
		return gameData.GetSpawnPoints()[num];
	}
	private bool IsSpawnPointFree(SpawningPoint spawningPoint)
	{
		Vector3 position = spawningPoint.transform.position;
		for (int i = 0; i < this._agents.Count; i++)
		{
			Vector3 position2 = this._agents[i].aiMovementData.position;
			// 50 is compared with the squared distance, so a point counts as occupied if any
			// agent, or the player's centre of mass, is within about 7.07 units.
			bool flag = Vector3.SqrMagnitude(position2 - position) < 50f;
			if (flag)
			{
				return false;
			}
		}
		Vector3 worldCenterOfMass = this._playerTarget.playerTargetGameObjectComponent.rigidBody.worldCenterOfMass;
		return Vector3.SqrMagnitude(worldCenterOfMass - position) >= 50f;
	}
}
