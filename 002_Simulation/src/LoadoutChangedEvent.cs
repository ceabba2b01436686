internal interface LoadoutChangedEvent : IEventListener, IEventHandler3<SquadRoster>
{
}
