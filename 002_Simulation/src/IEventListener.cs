internal interface IEventListener
{
}
