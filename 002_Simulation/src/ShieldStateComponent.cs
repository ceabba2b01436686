internal interface ShieldStateComponent
{
}
