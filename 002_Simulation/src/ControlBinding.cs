/// <summary>
/// Pairs a machine id with its ControlSettings; both fields are readonly after construction.
/// </summary>
sealed class ControlBinding
{
    public readonly uint machineId;
    public readonly ControlSettings controlSettings;

    public ControlBinding(uint machineId, ControlSettings controlSettings)
    {
        this.machineId = machineId;
        this.controlSettings = controlSettings;
    }
}
