using Svelto.IoC;

/// <summary>
/// Version of the roster builder that spawns the other players as AI bots
/// </summary>
internal sealed class OfflinePlayerRosterBuilder : PlayerRosterBuilder
{
    [Inject]
    public AIBotSpawner RosterSource { private get; set; }

    protected override MachineState SpawnRemotePlayer(string aRobotName, MachineState aRobotSnapshot, out BotControllers basicSimulation, out BotHandle playerComponents)
    {
        RosterSource.SpawnBot(aRobotSnapshot, aRobotName, out basicSimulation, out playerComponents);

        return aRobotSnapshot;
    }

    protected override void AttachPostSpawn(MachineState aRobotSnapshot)
    {
    }
}
