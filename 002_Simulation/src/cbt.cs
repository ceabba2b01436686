internal interface cbt
{
    float totalAccuracy { get; set; }
    float crosshairAccuracyModifier { get; set; }
    float movementAccuracyModifier { get; set; }
    float repeatFiringModifier { get; set; }
}
