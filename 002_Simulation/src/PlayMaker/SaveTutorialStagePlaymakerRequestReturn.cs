/*
 * Empty result of a tutorial stage save; with no fields, resetting defaults does nothing.
 */
namespace PlayMaker
{
	public class SaveTutorialStagePlaymakerRequestReturn : IPlaymakerRequestReturnResults
	{
		public SaveTutorialStagePlaymakerRequestReturn()
		{
		}

		public void SetDefaultReturnResults()
		{
		}
	}
}
