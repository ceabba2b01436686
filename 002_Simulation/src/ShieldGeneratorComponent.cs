internal interface ShieldGeneratorComponent
{
    float crosshairAccuracyModifier { get; }
}
