using System;

namespace PlayMaker.Tutorial
{
	public class SendAnalyticEventNodeInputParameters : CommandParametersBase
	{
		private string _eventName;

		public SendAnalyticEventNodeInputParameters(string eventName)
		{
			_eventName = eventName;
		}

		public T GetInputParameters<T>()
		{
			if (typeof(T) == typeof(string))
			{
				T result = (T)(object)_eventName;
				return result;
			}
			throw new Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
