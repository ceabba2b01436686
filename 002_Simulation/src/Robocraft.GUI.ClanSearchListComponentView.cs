/*
 * Entity node with an id that holds four component fields: vehicle data, physics, health and
 * input.
 */
using UnityEngine;

internal sealed class VehicleComponentsNode : Svelto.ECS.NodeWithID
{
	public IdentityComponent VehicleData;

	public FaceChangeEvent Physics;

	public HealthComponent3 Health;

	public InputComponent Input;

	public VehicleComponentsNode()
	{
	}
}
