internal interface yf
{
    int GetOwnTeamId();

    Simulation.SinglePlayer.PathNode[] __n75217a532eb392d562b40670();
}
