public enum SimulationInput
{
	WeaponGroupPressed = (int)InputMask.SimulationInputAction.FireInSimulation
}
