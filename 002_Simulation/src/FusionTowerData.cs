/*
 * Holds the top, middle and bottom tower transforms. Start assigns them before raising OnReady, so
 * listeners find them filled. The comparer orders transforms by falling z.
 */
using UnityEngine;
using System;
using Svelto.ES.Legacy;

public sealed partial class FusionTowerData: MonoBehaviour, IComponent
{
	[NonSerialized]
	public Transform topTower;

	[NonSerialized]
	public Transform midTower;

	[NonSerialized]
	public Transform botTower;
	
	public event Action<IComponent> OnReady = delegate {};
	
	void Start()
	{
		AssignPositions();
		OnReady(this);
	}

	static int CompareByDepthDescending(Transform a, Transform b)
	{
		return b.position.z.CompareTo(a.position.z);
	}
}
