/*
 * Asks for the tutorial bay to be saved; the save takes no inputs, so a new empty input set is
 * passed along with the result callback.
 */
namespace PlayMaker
{
	public class SaveTutorialBayPlaymakerRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, SaveTutorialBayPlaymakerRequestReturn>
	{
		public SaveTutorialBayPlaymakerRequest(System.Action<SaveTutorialBayPlaymakerRequestReturn> results) : base(new PlaymakerRequestEmptyInputParameters(), results)
		{
		}
	}
}
