internal interface ISignalHandler
{
}
