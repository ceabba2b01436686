internal interface HealthStateComponent
{
}
