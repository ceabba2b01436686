/*
 * Carries the loading screen on/off flag as a plain bool fixed at construction; bool is the only
 * type it returns, anything else throws.
 */
using System;

namespace PlayMaker
{
	public class ToggleLoadingUICommandInputParameters : CommandParametersBase
	{
		private bool _setLoadingUIstatus;

		public ToggleLoadingUICommandInputParameters(bool setLoadingUIstatus)
		{
			_setLoadingUIstatus = setLoadingUIstatus;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(bool))
			{
				T result = (T)(object)_setLoadingUIstatus;
				return result;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
