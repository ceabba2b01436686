internal interface LifetimeComponent
{
}
