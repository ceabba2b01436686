/*
 * Asks for the tutorial stage to be saved, passing the caller's stage parameters and the callback
 * for the empty result straight to the base request.
 */
namespace PlayMaker
{
	public class SaveTutorialStagePlaymakerRequest : PlayMakerDataRequestBase<SaveTutorialStagePlaymakerRequestInputParameters, SaveTutorialStagePlaymakerRequestReturn>
	{
		public SaveTutorialStagePlaymakerRequest(SaveTutorialStagePlaymakerRequestInputParameters request, System.Action<SaveTutorialStagePlaymakerRequestReturn> results) : base(request, results)
		{
		}
	}
}
