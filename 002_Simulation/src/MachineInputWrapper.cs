internal sealed class MachineInputWrapper : CubeVisual
{
}
