using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Waits until the target robot has been destroyed, then finishes.")]
	public class CheckTargetRobotDestroyedNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			RequestTargetRobotDestroyed();
		}

		public override void OnUpdate()
		{
			RequestTargetRobotDestroyed();
		}

		private void RequestTargetRobotDestroyed()
		{
			IPlayMakerDataRequest request = new CheckTargetRobotDestroyedRequest(this.OnRequestResultReturned);
			this.GetRequestsSetup().Route(request);
		}

		public void OnRequestResultReturned(CheckTargetRobotDestroyedRequestReturn result)
		{
			if (result.hasDestroyedTargetRobot)
			{
				this.Finish();
			}
		}
	}
}
