internal interface IEmpModuleStrengthComponent
{
    float GetStrength();
}
