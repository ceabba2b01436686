internal sealed class MachineInputWrapperRemoteClient : MachineInputWrapper
{
}
