internal interface CapturingCurrencyEvents : IEventListener, IEventHandler3<ResourceEntry>
{
}
