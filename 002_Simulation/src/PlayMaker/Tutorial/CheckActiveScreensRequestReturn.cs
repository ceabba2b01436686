/*
 * Reports whether the inventory screen is open; both the parameterless constructor and resetting
 * defaults leave it false, so an unfilled result reads as closed.
 */
namespace PlayMaker.Tutorial
{
	public class CheckActiveScreensRequestReturn : IPlaymakerRequestReturnResults
	{
		public bool InventoryScreenActive;

		public CheckActiveScreensRequestReturn()
		{
			InventoryScreenActive = false;
		}

		public CheckActiveScreensRequestReturn(bool InventoryScreenActive)
		{
			this.InventoryScreenActive = InventoryScreenActive;
		}

		public void SetDefaultReturnResults()
		{
			InventoryScreenActive = false;
		}
	}
}
