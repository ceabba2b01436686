/*
 * Packs a popup command's inputs and returns one by requested type: bool or FsmBool for
 * visibility, int for the slot index, GameObject for the target; any other type throws.
 */
using System;
using HutongGames.PlayMaker;
using UnityEngine;

namespace PlayMaker
{
	public class ShowPopupNodeCommandParameters : CommandParametersBase
	{
		public FsmBool _isHover;

		public int _slotIndex;

		public GameObject _target;

		public ShowPopupNodeCommandParameters(FsmBool AisHover, int AindexResult, GameObject Atarget)
		{
			// Built from the bool read now rather than from the caller's variable, so later FSM
			// changes to the flag don't reach this command.
			_isHover = (FsmBool)AisHover.Value;
			_slotIndex = AindexResult;
			_target = Atarget;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(bool))
			{
				T result = (T)(object)_isHover.Value;
				return result;
			}
			if (typeof(T) == typeof(int))
			{
				T result = (T)(object)_slotIndex;
				return result;
			}
			if (typeof(T) == typeof(FsmBool))
			{
				T result = (T)(object)_isHover;
				return result;
			}
			if (typeof(T) == typeof(GameObject))
			{
				T result = (T)(object)_target;
				return result;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
