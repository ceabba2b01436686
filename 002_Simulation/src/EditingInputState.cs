/*
 * Stores one float per editing axis. ResetAxes zeroes them all, while SetAxis and the indexer
 * write single slots.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.Context;
using UnityEngine;

internal sealed class EditingInputState
{
	/// <summary>
	/// The array is sized by the number of enum values, so those values must run from 0 to count-1
	/// or indexing throws.
	/// </summary>
	public float[] axisValues = new float[Enum.GetValues(typeof(EditingInputAxis)).Length];

	public void ResetAxes()
	{
		Array.Clear(axisValues, 0, axisValues.Length);
	}

	public void SetAxis(EditingInputAxis axis, float val)
	{
		axisValues[(int)axis] = val;
	}

	[IndexerName("DataInfo")]
	public float this[EditingInputAxis e]
	{
		get
		{
			return axisValues[(int)e];
		}
		set
		{
			axisValues[(int)e] = value;
		}
	}
}
