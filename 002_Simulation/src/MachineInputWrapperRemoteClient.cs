internal sealed class MachineInputWrapperRemoteClient : CubeVisual
{
}
