internal interface LoadoutState
{
}
