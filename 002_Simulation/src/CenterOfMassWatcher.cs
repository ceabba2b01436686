/*
 * Keeps a requested center of mass for each Rigidbody and checks every recorded body against it
 * twice a frame. SetCenterOfMass fills the shared dictionary and GetCenterOfMass reads it. Tick
 * and LateTick both pass each entry to DrawCenterOfMassDebug with a different label. On a
 * mismatch, that method draws a blue debug line and logs a warning with the distance.
 */
using Svelto.ES.Legacy;
using System;
using System.Collections.Generic;
using Svelto.Ticker;
using UnityEngine;
using Object = UnityEngine.Object;
using Debug = UnityEngine.Debug;

internal sealed class CenterOfMassWatcher : Svelto.Ticker.ILateTickable, Svelto.Ticker.ITickable, Svelto.Ticker.ITickableBase
{
	static CenterOfMassWatcher()
	{
	}

	public void SetCenterOfMass(UnityEngine.Rigidbody body, UnityEngine.Vector3 centerOfMass)
	{
		centersOfMass[body] = centerOfMass;
	}

	public UnityEngine.Vector3 GetCenterOfMass(UnityEngine.Rigidbody body)
	{
		// A body that was never registered yields Vector3.zero instead of throwing.
		if (centersOfMass.ContainsKey(body))
		{
			return centersOfMass[body];
		}

		return UnityEngine.Vector3.zero;
	}

	public void Tick(float deltaTime)
	{
		// Static, so it is shared by all instances. It counts Tick calls only; LateTick does not
		// add to it.
		TickCount++;
		foreach (System.Collections.Generic.KeyValuePair<UnityEngine.Rigidbody, UnityEngine.Vector3> entry in centersOfMass)
		{
			DrawCenterOfMassDebug(entry.Key, ObfuscatedStrings.GetString(1517142541));
		}
	}

	public void LateTick(float deltaTime)
	{
		foreach (System.Collections.Generic.KeyValuePair<UnityEngine.Rigidbody, UnityEngine.Vector3> entry in centersOfMass)
		{
			DrawCenterOfMassDebug(entry.Key, ObfuscatedStrings.GetString(1517142528));
		}
	}

	public void DrawCenterOfMassDebug(UnityEngine.Rigidbody body, string label)
	{
		// Unity's overloaded null check also skips bodies whose object was destroyed. Their
		// entries stay in the dictionary and are skipped on every later tick.
		if (body != null)
		{
			// The indexer throws for a body that was never registered. Tick and LateTick only pass
			// existing keys, but outside callers must do the same.
			UnityEngine.Vector3 expected = centersOfMass[body];
			if (body.centerOfMass != expected)
			{
				// Rotates the stored local offset into world space. Example: a body rotated 90°
				// about Y with expected (1,0,0) gives (0,0,-1). With the body at (5,0,0), the
				// expected world position is (5,0,-1).
				UnityEngine.Vector3 rotatedOffset = body.transform.rotation * expected;
				UnityEngine.Vector3 expectedWorldPosition = body.position + rotatedOffset;
				UnityEngine.Debug.DrawLine(body.centerOfMass, expectedWorldPosition, UnityEngine.Color.blue);
				Utility.Console.LogWarning(string.Format(ObfuscatedStrings.GetString(1517143543), label, UnityEngine.Vector3.Distance(body.centerOfMass, expectedWorldPosition)));
			}
		}
	}

	private System.Collections.Generic.Dictionary<UnityEngine.Rigidbody, UnityEngine.Vector3> centersOfMass = new System.Collections.Generic.Dictionary<global::UnityEngine.Rigidbody, global::UnityEngine.Vector3>();

	internal static int TickCount;
}
