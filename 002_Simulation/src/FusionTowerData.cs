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

	void AssignPositions()
	{
		Transform[] towers = new Transform[transform.childCount];
		for (int i = 0; i < towers.Length; i++)
		{
			towers[i] = transform.GetChild(i);
		}
		Array.Sort(towers, CompareByDepthDescending);
		topTower = towers[0];
		midTower = towers[1];
		botTower = towers[2];
	}

	static int CompareByDepthDescending(Transform a, Transform b)
	{
		return b.position.z.CompareTo(a.position.z);
	}
}
