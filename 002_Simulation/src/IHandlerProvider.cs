internal interface IHandlerProvider
{
}
