internal interface HealthComponent2
{
}
