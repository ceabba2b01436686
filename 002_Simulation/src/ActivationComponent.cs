internal interface ActivationComponent
{
}
