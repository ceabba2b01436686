internal interface rq : IClanEventHandler
{
}
