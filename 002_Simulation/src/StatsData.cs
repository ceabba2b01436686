internal sealed class StatsData
{
    public string UserName;
    public int Type;
    public int Duration;
}
