internal sealed class MachinePreviewFactory
{
}
