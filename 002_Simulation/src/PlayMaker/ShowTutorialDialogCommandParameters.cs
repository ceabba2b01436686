/*
 * Holds a tutorial dialog's message id and subtitle pack index as FSM variables and returns one of
 * them by the type requested.
 */
using System;
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory(ActionCategory.Material), Tooltip("create a gameobject FSM from within a FSM and also handle injection correctly.")]
	public class ShowTutorialDialogCommandParameters : CommandParametersBase
	{
		private FsmString _messageId;

		private FsmInt _subTitlePackIndex;

		/// <summary>
		/// Keeps the FsmString and FsmInt references, not their values, so a later lookup returns
		/// whatever the FSM holds at that moment.
		/// </summary>
		public ShowTutorialDialogCommandParameters(FsmString _messageId, FsmInt _subTitlePackIndex)
		{
			this._messageId = _messageId;
			this._subTitlePackIndex = _subTitlePackIndex;
		}

		/// <summary>
		/// string and int give the plain values, FsmString and FsmInt give the variables
		/// themselves; any other type throws, e.g. asking for long.
		/// </summary>
		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(string))
			{
				T result = (T)(object)_messageId.Value;
				return result;
			}
			if (typeof(T) == typeof(int))
			{
				T result2 = (T)(object)_subTitlePackIndex.Value;
				return result2;
			}
			if (typeof(T) == typeof(FsmString))
			{
				T result3 = (T)(object)_messageId;
				return result3;
			}
			if (typeof(T) == typeof(FsmInt))
			{
				T result4 = (T)(object)_subTitlePackIndex;
				return result4;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
