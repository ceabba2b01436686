internal interface ayh : IEventHandler3<string>
{
}
