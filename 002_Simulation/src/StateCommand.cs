/*
 * Command that logs, through Telemetry, a flagged count of zero together with whether the injected
 * profile is premium.
 */
using Svelto.Command;
using Svelto.IoC;

internal sealed class StateCommand : ICommand
{
    [Inject]
    public PremiumTimeManager Profile { private get; set; }

    public void Execute()
    {
        Telemetry.LogFlaggedCountC(0u, Profile.IsPremium());
    }
}
