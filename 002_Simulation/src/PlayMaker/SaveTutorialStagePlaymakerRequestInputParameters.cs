/*
 * Holds the stage number to save; Clear, reachable only through the request interface, resets it
 * to 0.
 */
namespace PlayMaker
{
	public class SaveTutorialStagePlaymakerRequestInputParameters : IPlaymakerRequestInputParameters
	{
		public int stage;

		public SaveTutorialStagePlaymakerRequestInputParameters(int requestStage)
		{
			stage = requestStage;
		}

		void IPlaymakerRequestInputParameters.Clear()
		{
			stage = 0;
		}
	}
}
