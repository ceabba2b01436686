/*
 * No inputs for this command; any parameter lookup always throws.
 */
namespace PlayMaker.Tutorial
{
	public class HideTutorialRobotNodeInputParameters : CommandParametersBase
	{
		public HideTutorialRobotNodeInputParameters()
		{
		}

		public T GetInputParameters<T>()
		{
			throw new System.Exception(ObfuscatedStrings.GetString(1517052546));
		}
	}
}
