internal interface ClanComponent : IEventHandler3<string>
{
}
