internal interface tu : IClanEventHandler
{
}
