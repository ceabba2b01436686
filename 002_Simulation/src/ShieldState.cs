internal interface ShieldState
{
}
