internal interface IEmpModuleRangeComponent
{
    float GetRange();
}
