internal interface IEmpModuleRadiusComponent
{
    float GetRadius();
}
