using System;

namespace PlayMaker.Tutorial
{
	public class SwitchingLockToolModeInputParameters : CommandParametersBase
	{
		private bool _isTurningOn;

		public SwitchingLockToolModeInputParameters(bool isTurningOn)
		{
			_isTurningOn = isTurningOn;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(bool))
			{
				T result = (T)(object)_isTurningOn;
				return result;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
