namespace Simulation.SinglePlayer
{
    public interface IAIWaypointList
    {
        int ownTeamId { get; }

        PathNode[] nodes { get; }
    }
}
