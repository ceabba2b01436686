internal interface yf
{
    int GetOwnTeamId();

    Simulation.SinglePlayer.PathNode[] GetPathNodes();
}
