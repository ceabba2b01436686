namespace Simulation
{
	internal interface IGroundedState
	{
		bool GetToggle();
		void SetToggle(bool value);
	}
}
