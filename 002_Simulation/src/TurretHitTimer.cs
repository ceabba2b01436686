internal interface TurretHitTimer
{
    float lastHitTime { get; set; }
}
