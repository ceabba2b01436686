using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Waits until the cube selector is the active screen, then finishes.")]
	public class CheckActiveScreensNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			RequestActiveScreens();
		}

		public override void OnUpdate()
		{
			RequestActiveScreens();
		}

		private void RequestActiveScreens()
		{
			IPlayMakerDataRequest request = new CheckActiveScreensRequest(this.OnRequestResultReturned);
			this.GetRequestsSetup().Route(request);
		}

		public void OnRequestResultReturned(CheckActiveScreensRequestReturn result)
		{
			if (result.InventoryScreenActive)
			{
				this.Finish();
			}
		}
	}
}
