namespace Simulation
{
	internal interface IWheelColliderListener
	{
		void SetWheelColliderInfo(WheelColliderData info);
		void WheelColliderActivated();
	}
}
