internal interface IEventHandler<TData1, TData2>
{
}
