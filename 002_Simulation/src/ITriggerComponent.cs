internal interface ITriggerComponent
{
    bool IsPrimaryFiring();
    bool IsSecondaryFiring();
}
