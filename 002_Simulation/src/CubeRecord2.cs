/*
 * Plain data holder pairing a cube type with its numeric cube id.
 */
using Common;
using System.Runtime.CompilerServices;
using Simulation.Hardware.Weapons;
using UnityEngine;

internal sealed class CubeRecord2
{
	public CubeRecord2()
	{
	}

	public CubeTypeID CubeType;

	public uint CubeId;
}
