using System;

namespace PlayMaker.Tutorial
{
	public class ToggleCategoryHighlightNodeInputParameters : CommandParametersBase
	{
		private CubeCategory _category;

		private bool _highlightOn;

		public ToggleCategoryHighlightNodeInputParameters(CubeCategory category, bool highlightOn)
		{
			_category = category;
			_highlightOn = highlightOn;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(CubeCategory))
			{
				T result = (T)(object)_category;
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
