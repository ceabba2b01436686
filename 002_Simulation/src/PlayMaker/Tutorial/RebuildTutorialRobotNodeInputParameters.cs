/*
 * No inputs for this command; any parameter lookup always throws.
 */
namespace PlayMaker.Tutorial
{
	public class RebuildTutorialRobotNodeInputParameters : CommandParametersBase
	{
		public RebuildTutorialRobotNodeInputParameters()
		{
		}

		public T GetInputParameters<T>()
		{
			throw new System.Exception(ObfuscatedStrings.GetString(1517052546));
		}
	}
}
