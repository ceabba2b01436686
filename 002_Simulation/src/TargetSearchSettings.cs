/// <summary>
/// Mutable bag of public fields. The constructor sets minResistanceAdd to float.MaxValue, so any
/// smaller value compares below it. All other fields start at zero or false.
/// </summary>
internal sealed class TargetSearchSettings
{
    public TargetSearchSettings()
    {
        minResistanceAdd = float.MaxValue;
    }
        
    public float maxHitPointsAdd;
    public bool healAllowedAdd;
    public float percentAdjustAdd;
    public float minResistanceAdd;
    public int partLevelAdd;
    public float elapsedSpinningPercentage;
    public float currentSpinValue;
    public float elapsedCurrentSpinUpTime;
    public bool isGoingUp;
    public int numberActiveSpinners;
}
