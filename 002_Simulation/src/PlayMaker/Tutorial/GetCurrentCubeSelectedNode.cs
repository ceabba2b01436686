/*
 * A state action that asks which cube type is currently selected and writes its code as a string
 * into an FSM variable.
 */
using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[Tooltip("check which cube was selected"), ActionCategory("Tutorial")]
	public class GetCurrentCubeSelectedNode : PlayMakerCustomNodeBase
	{
		[Tooltip("cube type will go here, in string format, e.g: 0d8ae0c6 = regular cube")]
		public FsmString output_CubeCode;

		public override void OnBegin()
		{
			IPlayMakerDataRequest request = new GetCurrentCubeSelectedPlaymakerRequest(OnRequestResultReturned);
			GetRequestsSetup().Route(request);
		}

		/// <summary>
		/// Finish is called only here, after the output is written, so the action stays active
		/// until the request answers.
		/// </summary>
		public void OnRequestResultReturned(GetCurrentCubeSelectedPlaymakerRequestResult result)
		{
			string currentCodeSelected = result.currentCubeSelected;
			output_CubeCode.Value = currentCodeSelected;
			Finish();
		}
	}
}
