internal interface yf
{
    int __nee689f5a36c14757c61ef8a1();

    Simulation.SinglePlayer.PathNode[] __n75217a532eb392d562b40670();
}
