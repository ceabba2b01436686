/*
 * Holds the shortcut hints' visibility for the command; only bool can be requested and returns the
 * held value, while any other type, FsmBool included, throws.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory(ActionCategory.Material), Tooltip("toggle visibility of the shortcut hints in the top left of the screen")]
	public class ToggleShortcutHintsVisibilityCommandParameters : CommandParametersBase
	{
		private FsmBool _isVisible;

		public ToggleShortcutHintsVisibilityCommandParameters(FsmBool _isVisible)
		{
			this._isVisible = _isVisible;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(bool))
			{
				T result = (T)(object)_isVisible.Value;
				return result;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
