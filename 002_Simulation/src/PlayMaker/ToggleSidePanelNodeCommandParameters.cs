/*
 * Wraps the side panel's visibility variable; bool gives its value at lookup time, FsmBool gives
 * the variable itself.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
	public class ToggleSidePanelNodeCommandParameters : CommandParametersBase
	{
		private FsmBool _isSidePanelVisible;

		public ToggleSidePanelNodeCommandParameters(FsmBool AisVisible)
		{
			_isSidePanelVisible = AisVisible;
		}

		/// <summary>
		/// Any other type throws rather than converting, e.g. asking for int.
		/// </summary>
		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(bool))
			{
				T result = (T)(object)_isSidePanelVisible.Value;
				return result;
			}
			if (typeof(T) == typeof(FsmBool))
			{
				T result2 = (T)(object)_isSidePanelVisible;
				return result2;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
