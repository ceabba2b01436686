/*
 * No inputs for this command; any parameter lookup always throws.
 */
namespace PlayMaker.Tutorial
{
	public class LaunchIntoTestModeNodeInputParameters : CommandParametersBase
	{
		public LaunchIntoTestModeNodeInputParameters()
		{
		}

		public T GetInputParameters<T>()
		{
			throw new System.Exception(ObfuscatedStrings.GetString(1517052546));
		}
	}
}
