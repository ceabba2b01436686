internal enum MachineEventType
{
}
