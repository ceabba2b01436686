internal interface ActorData
{
}
