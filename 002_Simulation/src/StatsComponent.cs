internal interface StatsComponent
{
    int level { get; }
}
