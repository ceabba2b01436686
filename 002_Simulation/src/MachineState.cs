/*
 * Plain holder for one machine's runtime state: model, parts, transforms, renderers, input
 * wrappers, weapon order and related objects.
 */
using System.Collections.Generic;
using Robocraft.GUI;
using Services;
using UnityEngine;

internal sealed class MachineState
{
	public MachineModel Machine;

	public Svelto.DataStructures.FasterList<Block> Parts;

	public Svelto.DataStructures.FasterList<UnityEngine.Transform> Transforms;

	public List<BotHandle> Pieces;

	public WeaponRaycast Raycast;

	public UnityEngine.GameObject Root;

	public List<MachineInputWrapperRemoteClient> RemoteInputs;

	public PhysicsProxyBuilder HealthState;

	public ProximityTrigger MovementState;

    /// <summary>
    /// Allocated up front, unlike the reference fields, which stay null until assigned.
    /// </summary>
    public TargetPlacement Cooldown = new TargetPlacement();

    public CubeWorld AimState;

	/// <summary>
	/// Starts at -1, which is outside any valid list index.
	/// </summary>
	public int LastWeaponIndex = -1;

    public Svelto.DataStructures.FasterList<UnityEngine.Renderer> Renderers;

	public Services.Simulation.WeaponOrderSimulation WeaponOrder;
}
