/*
 * Holds two positions for a camera move, the point to look at and the camera's own position, and
 * returns them by index.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace PlayMaker.Tutorial
{
	public class AdjustCameraPositionNodeInputParameters : CommandParametersBase
	{
		private Vector3 _watchAtPosition;

		private Vector3 _cameraPosition;

		public AdjustCameraPositionNodeInputParameters(FsmVector3 Awatch, FsmVector3 Acamera)
		{
			// Copies the components into new vectors, so the FSM variables can change afterwards
			// without moving this command's targets.
			_watchAtPosition = new Vector3(Awatch.Value.x, Awatch.Value.y, Awatch.Value.z);
			_cameraPosition = new Vector3(Acamera.Value.x, Acamera.Value.y, Acamera.Value.z);
		}

		public T GetInputParameters<T>()
		{
			// Without an index, 0 is used, so the plain call returns the look-at point.
			return GetInputParameters<T>(0);
		}

		public T GetInputParameters<T>(int index)
		{
			// Index 1 gives the camera position; any other index, e.g. 2, or any type but Vector3,
			// throws.
			if (typeof(T) == typeof(Vector3) && index == 0)
			{
				T result = (T)(object)_watchAtPosition;
				return result;
			}
			if (typeof(T) == typeof(Vector3) && index == 1)
			{
				T result2 = (T)(object)_cameraPosition;
				return result2;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
