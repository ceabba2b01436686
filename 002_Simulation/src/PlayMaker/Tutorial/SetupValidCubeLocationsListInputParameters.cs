using System;
using System.Collections.Generic;
using UnityEngine;

namespace PlayMaker.Tutorial
{
	public class SetupValidCubeLocationsListInputParameters : CommandParametersBase
	{
		private List<ValidCubeLocationOrientations> _orientations;

		private List<Vector3> _cubeLocations;

		private string _cubeAs16String;

		private bool _resetListFirst;

		public SetupValidCubeLocationsListInputParameters(List<ValidCubeLocationOrientations> orientations, List<Vector3> cubeLocations, string cubeAs16String, bool resetListFirst)
		{
			_orientations = orientations;
			_cubeLocations = cubeLocations;
			_cubeAs16String = cubeAs16String;
			_resetListFirst = resetListFirst;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(List<ValidCubeLocationOrientations>))
			{
				T result = (T)(object)_orientations;
				return result;
			}
			if (typeof(T) == typeof(List<Vector3>))
			{
				T result2 = (T)(object)_cubeLocations;
				return result2;
			}
			if (typeof(T) == typeof(string))
			{
				T result3 = (T)(object)_cubeAs16String;
				return result3;
			}
			if (typeof(T) == typeof(bool))
			{
				T result4 = (T)(object)_resetListFirst;
				return result4;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
