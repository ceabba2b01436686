/*
 * Drives vehicle audio through the Fabric EventManager in two ways. First, it keeps a list of
 * VehicleComponentsNode per machine id. Whenever a node is added, removed or reports a face
 * change, it counts that machine's nodes whose Physics.value is false and averages their audio
 * levels. PlayAudioLevel turns that average into an event name and switches the playing event only
 * when the name changes, or stops the event when the count is zero. Second, on every tick it
 * pushes lifting, lowering and power values to each playing event on cos nodes.
 */
using System;
using System.Collections.Generic;
using Fabric;
using UnityEngine;
using Svelto.DataStructures;
using Svelto.ECS;
using Svelto.Ticker;

internal sealed class AudioParameterEngine: SingleNodeEngine<VehicleComponentsNode>, IEngine, IQueryableNodeEngine, ITickable, ITickableBase
{
	public AudioParameterEngine()
	{
	}

	/// <summary>
	/// Creates the machine's list when its first node arrives, then recomputes the level with the
	/// new node included. It also subscribes to the node's face-change event, so a later face
	/// change drops the node from the list.
	/// </summary>
	protected override void Add(VehicleComponentsNode node)
	{
		FasterList<VehicleComponentsNode> fasterList;
		if (!this.nodesByMachine.TryGetValue(node.VehicleData.GetMachineId(), out fasterList))
		{
			fasterList = new FasterList<VehicleComponentsNode>();
			this.nodesByMachine[node.VehicleData.GetMachineId()] = fasterList;
		}
		fasterList.Add(node);
		this.UpdateAudioLevel(fasterList, node.VehicleData.GetMachineId());
		node.Physics.GetFaceChanged().subscribers += new Action<FaceChangeEvent, int>(this.OnFaceChanged);
	}

	protected override void Remove(VehicleComponentsNode node)
	{
		FasterList<VehicleComponentsNode> fasterList;
		if (this.nodesByMachine.TryGetValue(node.VehicleData.GetMachineId(), out fasterList))
		{
			fasterList.UnorderredRemove(node);
		}
		this.UpdateAudioLevel(fasterList, node.VehicleData.GetMachineId());
		node.Physics.GetFaceChanged().subscribers -= new Action<FaceChangeEvent, int>(this.OnFaceChanged);
	}

	/// <summary>
	/// Removes the node that reported the change from its machine's list and recomputes the level.
	/// The node stays subscribed until Remove runs.
	/// </summary>
	private void OnFaceChanged(FaceChangeEvent faceEvent, int nodeId)
	{
		VehicleComponentsNode value;
		if (this.GetNodesDB().QueryNode<VehicleComponentsNode>(nodeId, out value))
		{
			FasterList<VehicleComponentsNode> nodes;
			if (this.nodesByMachine.TryGetValue(value.VehicleData.GetMachineId(), out nodes))
			{
				nodes.UnorderredRemove(value);
			}
			this.UpdateAudioLevel(nodes, value.VehicleData.GetMachineId());
		}
	}

	/// <summary>
	/// Levels 2 and 3 from two counted nodes give count 2 and average 2.5. With count 0 the
	/// division yields NaN, but PlayAudioLevel stops the event before it uses the average.
	/// </summary>
	private void UpdateAudioLevel(FasterList<VehicleComponentsNode> nodes, int machineId)
	{
		int num = 0;
		float num2 = 0f;
		for (int i = 0; i < nodes.Count; i++)
		{
			VehicleComponentsNode node = nodes[i];
			if (node.VehicleData.GetMachineId() == machineId && !node.Physics.value)
			{
				num++;
				num2 += (float)node.Health.audioLevel;
			}
		}
		this.PlayAudioLevel(num, num2 / (float)num, machineId);
	}

	/// <summary>
	/// Nodes with an empty playingAudio are skipped. Lifting sends power to the lifting parameter
	/// and 0 to lowering. Lowering does the reverse, and neither state sends 0 to both.
	/// </summary>
	public void Tick(float deltaSec)
	{
		FasterReadOnlyListCast<INode, cos> nodes = this.GetNodesDB().QueryNodes<cos>();
		for (int i = 0; i < nodes.Count; i++)
		{
			cos node = nodes[i];
			atm audioState = node.adrs;
			if (audioState.playingAudio == string.Empty)
			{
				continue;
			}
			GameObject audioGO = node.adrp.audioGO;
			StunStateComponent liftingMotor = node.adrq;
			float power = node.adrr.power;
			float num = 0f;
			float num2 = 0f;
			float num3 = power;
			if (liftingMotor.lifting)
			{
				num2 = power;
			}
			else if (liftingMotor.lowering)
			{
				num = power;
			}
			// The last-sent values are single fields compared across every node in the loop, not
			// per node. A parameter is set only when it differs from the value last sent for any
			// node.
			if (num != this.lastLowering)
			{
				EventManager.Instance.SetParameter(audioState.playingAudio, ObfuscatedStrings.GetString(1517136226), num, audioGO);
				this.lastLowering = num;
			}
			if (num2 != this.lastLifting)
			{
				EventManager.Instance.SetParameter(audioState.playingAudio, ObfuscatedStrings.GetString(1517136210), num2, audioGO);
				this.lastLifting = num2;
			}
			if (num3 != this.lastPower)
			{
				EventManager.Instance.SetParameter(audioState.playingAudio, ObfuscatedStrings.GetString(1517028204), power, audioGO);
				this.lastPower = num3;
			}
		}
	}

	/// <summary>
	/// Returns without effect when there is no EventManager or no cos node for the machine id. A
	/// count of 0 stops the event and empties playingAudio, which makes Tick skip the node from
	/// then on.
	/// </summary>
	private void PlayAudioLevel(int count, float averageLevel, int machineId)
	{
		if (EventManager.Instance == null)
		{
			return;
		}
		cos node;
		if (this.GetNodesDB().QueryNode<cos>(machineId, out node))
		{
			atm audioState = node.adrs;
			GameObject audioGO = node.adrp.audioGO;
			if (count == 0)
			{
				EventManager.Instance.PostEvent(audioState.playingAudio, EventAction.StopEvent, null, audioGO);
				audioState.playingAudio = string.Empty;
				return;
			}
			// Mathf.RoundToInt rounds halves to even, so an average of 2.5 stores 2 and 3.5 stores
			// 4. The stored level is then appended to a fixed prefix to form the event name.
			node.adrt.audioLevel = Mathf.RoundToInt(averageLevel);
			string text = FastConcatUtility.FastConcat(ObfuscatedStrings.GetString(1517136192), node.adrt.audioLevel.ToString());
			// Only a changed name stops the old event and plays the new one, so a recomputation
			// that lands on the same level leaves the sound playing.
			if (text != audioState.playingAudio)
			{
				EventManager.Instance.PostEvent(audioState.playingAudio, EventAction.StopEvent, null, audioGO);
				audioState.playingAudio = text;
				EventManager.Instance.PostEvent(audioState.playingAudio, EventAction.PlayEvent, null, audioGO);
			}
		}
	}

	private IEngineNodeDB GetNodesDB()
	{
		return this.nodesDatabase;
	}

	/// <summary>
	/// Vehicle nodes grouped by machine id, with a starting capacity of 20 machines.
	/// </summary>
	private Dictionary<int, FasterList<VehicleComponentsNode>> nodesByMachine = new Dictionary<int, FasterList<VehicleComponentsNode>>(20);

	private float lastLowering;

	private float lastLifting;

	private float lastPower;

	private IEngineNodeDB nodesDatabase;

	/// <summary>
	/// Set by the framework. Every query goes through this database, so it must be set before nodes
	/// are added or ticked.
	/// </summary>
	public IEngineNodeDB nodesDB
	{
		set
		{
			this.nodesDatabase = value;
		}
	}
}
