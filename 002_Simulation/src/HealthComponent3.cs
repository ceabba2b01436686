internal interface HealthComponent3
{
    int audioLevel { get; set; }
}
