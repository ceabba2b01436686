internal interface IWebServicesEventHandler<T0, T1> : IEventHandler<T0, T1>
{
}
