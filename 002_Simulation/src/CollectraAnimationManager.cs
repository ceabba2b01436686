/*
 * Declares two Svelto ECS node types: MachineNode3 groups five per-machine state members, and
 * ViewNode2 groups an animation view and an audio view.
 */
using System.Timers;
using Robocraft.GUI;
using Simulation;
using UnityEngine;

internal sealed class MachineNode3 : Svelto.ECS.NodeWithID
{
	public ChunkState PhysicsState;

	public ActivationEvent InputState;

	public ViewState ViewState;

	public ControlState ControlState;

	public StatsState StatsState;
}

internal sealed class ViewNode2 : Svelto.ECS.NodeWithID
{
	public AnimationView AnimationView;

	public AudioView AudioView;
}
