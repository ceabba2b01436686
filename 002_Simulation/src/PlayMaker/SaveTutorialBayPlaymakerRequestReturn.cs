/*
 * Empty result of a tutorial bay save; with no fields, resetting defaults does nothing.
 */
namespace PlayMaker
{
	public class SaveTutorialBayPlaymakerRequestReturn : IPlaymakerRequestReturnResults
	{
		public SaveTutorialBayPlaymakerRequestReturn()
		{
		}

		public void SetDefaultReturnResults()
		{
		}
	}
}
