internal interface IEmpModuleStunDurationComponent
{
    float GetDuration();
}
