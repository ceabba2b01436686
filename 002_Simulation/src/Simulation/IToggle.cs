namespace Simulation
{
	internal interface IToggle
	{
		bool IsEnabled();
		void SetEnabled(bool value);
	}
}
