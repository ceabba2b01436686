using System;

namespace PlayMaker.Tutorial
{
	public class ToggleFunctionalityNodeInputParameters : CommandParametersBase
	{
		private ToggleFunctionalityNodeType _functionality;

		private bool _toggleOn;

		public ToggleFunctionalityNodeInputParameters(ToggleFunctionalityNodeType functionality, bool toggleOn)
		{
			_functionality = functionality;
			_toggleOn = toggleOn;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(ToggleFunctionalityNodeType))
			{
				T result = (T)(object)_functionality;
				return result;
			}
			if (typeof(T) == typeof(bool))
			{
				T result2 = (T)(object)_toggleOn;
				return result2;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
