namespace Simulation.SinglePlayer
{
    internal interface IAIWaypointList : yf
    {
        int ownTeamId { get; }

        PathNode[] nodes { get; }
    }
}
