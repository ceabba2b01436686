internal interface cmb : IEventHandler3<SessionDataBundle>
{
}
