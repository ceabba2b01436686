internal interface IEnergyCostComponent
{
    float GetEnergyCost();
}
