/*
 * Holds the stage number sent with a tutorial robot reset; the interface's Clear sets it back to
 * 0.
 */
namespace PlayMaker
{
	public class ResetTutorialRobotRequestInputParameters : IPlaymakerRequestInputParameters
	{
		public int stage;

		public ResetTutorialRobotRequestInputParameters(int stage)
		{
			this.stage = stage;
		}

		void IPlaymakerRequestInputParameters.Clear()
		{
			stage = 0;
		}
	}
}
