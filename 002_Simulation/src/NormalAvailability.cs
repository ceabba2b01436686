using Svelto.IoC;

internal sealed class NormalAvailability
{
    [Inject]
    internal IConfigProvider RobotCpu { private get; set; }

    public GameModeAvailabilityState GetAvailability()
    {
        if (RobotCpu.GetValue() == 0)
            return GameModeAvailabilityState.CPUTooLowLocked;

        return GameModeAvailabilityState.Enabled;
    }
}
