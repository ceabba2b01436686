using System;

namespace PlayMaker.Tutorial
{
	public class ToggleCubeHighlightingNodeInputParameters : CommandParametersBase
	{
		private CubeTypeID _cubeTypeId;

		private bool _highlightOn;

		public ToggleCubeHighlightingNodeInputParameters(CubeTypeID cubeTypeId, bool highlightOn)
		{
			_cubeTypeId = cubeTypeId;
			_highlightOn = highlightOn;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(CubeTypeID))
			{
				T result = (T)(object)_cubeTypeId;
				return result;
			}
			if (typeof(T) == typeof(bool))
			{
				T result2 = (T)(object)_highlightOn;
				return result2;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
