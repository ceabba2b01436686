internal interface cwe : IEventHandler3<ResourceEntry>
{
}
