/*
 * Command parameters with no inputs: any lookup always throws, whatever type is asked for.
 */
namespace PlayMaker.Tutorial
{
	public class FinishedReachedTutorialNodeInputParameters : CommandParametersBase
	{
		public FinishedReachedTutorialNodeInputParameters()
		{
		}

		public T GetInputParameters<T>()
		{
			throw new System.Exception(ObfuscatedStrings.GetString(1517052640));
		}
	}
}
