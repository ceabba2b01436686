/*
 * Wraps the award panel's visibility variable for the command; bool yields its current value,
 * FsmBool the variable itself, anything else throws.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
	public class ToggleAwardPanelNodeCommandParameters : CommandParametersBase
	{
		private FsmBool _isVisible;

		public ToggleAwardPanelNodeCommandParameters(FsmBool AisVisible)
		{
			// Stores the reference, so a bool read later gets the FSM's value at lookup time.
			_isVisible = AisVisible;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(bool))
			{
				T result = (T)(object)_isVisible.Value;
				return result;
			}
			if (typeof(T) == typeof(FsmBool))
			{
				T result2 = (T)(object)_isVisible;
				return result2;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
