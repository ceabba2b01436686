/*
 * Carries which tool mode to block and whether to keep it blocked until a tutorial state is
 * reached; bool returns the flag, EditModeService.PlacementMode the mode.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	public class BlockAToolModeInputParameters : CommandParametersBase
	{
		private FsmEnum _blockToolMode;

		private bool _blockTilTutorialStateReached;

		public BlockAToolModeInputParameters(FsmEnum enumColour, bool blockTilTutorialStateReached)
		{
			_blockToolMode = enumColour;
			_blockTilTutorialStateReached = blockTilTutorialStateReached;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(bool))
			{
				T result = (T)(object)_blockTilTutorialStateReached;
				return result;
			}
			if (typeof(T) == typeof(EditModeService.PlacementMode))
			{
				// Read from the FsmEnum at lookup time and unboxed, so it must hold a
				// PlacementMode or the cast throws InvalidCastException.
				T result2 = (T)(object)_blockToolMode.Value;
				return result2;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
