internal interface IMessageHandler2<T>
{
}
