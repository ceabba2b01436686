using System;

namespace Svelto.Tasks
{
	public class CoroutineException : Exception
	{
		public CoroutineException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
