internal interface LifecycleComponent
{
}
