/*
 * Pairs a view GameObject with its entity view holder and component view, so the three travel
 * together as one value.
 */
using Simulation.Hardware.Weapons.Nano;
using Svelto.ECS;
using Svelto.ObjectPool;
using UnityEngine;

internal struct ViewReferences
{
	public ViewReferences(GameObject viewObject, EntityViewHolder entityView, IComponentView entityData)
	{
		ViewObject = viewObject;
		EntityView = entityView;
		EntityData = entityData;
	}

	public GameObject ViewObject;

	public EntityViewHolder EntityView;

	public IComponentView EntityData;
}
