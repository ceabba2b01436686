internal sealed class SimulationCubeFactory : CubeFactoryBase
{
	protected override bool UseEditorCube()
	{
		return false;
	}
}
