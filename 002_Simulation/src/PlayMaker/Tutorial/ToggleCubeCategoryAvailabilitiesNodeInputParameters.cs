using System;

namespace PlayMaker.Tutorial
{
	public class ToggleCubeCategoryAvailabilitiesNodeInputParameters : CommandParametersBase
	{
		private bool[] _categoryAvailabilities;

		public ToggleCubeCategoryAvailabilitiesNodeInputParameters(bool[] categoryAvailabilities)
		{
			_categoryAvailabilities = categoryAvailabilities;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(bool[]))
			{
				T result = (T)(object)_categoryAvailabilities;
				return result;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
