/*
 * Asks which screens are open; it passes null for inputs and only the callback to the base
 * request.
 */
namespace PlayMaker.Tutorial
{
	public class CheckActiveScreensRequest : PlayMakerDataRequestBase<PlaymakerRequestEmptyInputParameters, CheckActiveScreensRequestReturn>
	{
		public CheckActiveScreensRequest(System.Action<CheckActiveScreensRequestReturn> results)
			: base(null, results)
		{
		}
	}
}
