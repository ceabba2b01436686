internal interface ActorStateComponent
{
}
