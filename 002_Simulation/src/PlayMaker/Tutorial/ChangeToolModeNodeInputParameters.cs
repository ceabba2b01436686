/*
 * Holds the tool mode to switch to; PlacementMode is the only type that can be requested.
 */
using System;

namespace PlayMaker.Tutorial
{
	public class ChangeToolModeNodeInputParameters : CommandParametersBase
	{
		private EditModeService.PlacementMode _toolMode;

		public ChangeToolModeNodeInputParameters(Enum toolMode)
		{
			// Unboxing cast: an enum of any other type throws InvalidCastException here, at
			// construction rather than at lookup.
			_toolMode = (EditModeService.PlacementMode)toolMode;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(EditModeService.PlacementMode))
			{
				T result = (T)(object)_toolMode;
				return result;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
