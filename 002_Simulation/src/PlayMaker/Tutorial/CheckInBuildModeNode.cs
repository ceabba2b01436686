using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Waits until the garage is in build mode, then finishes.")]
	public class CheckInBuildModeNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			RequestInBuildMode();
		}

		public override void OnUpdate()
		{
			RequestInBuildMode();
		}

		private void RequestInBuildMode()
		{
			IPlayMakerDataRequest request = new CheckInBuildModeRequest(this.OnRequestResultReturned);
			this.GetRequestsSetup().Route(request);
		}

		public void OnRequestResultReturned(CheckInBuildModeRequestReturn result)
		{
			if (result.isInBuildMode)
			{
				this.Finish();
			}
		}
	}
}
