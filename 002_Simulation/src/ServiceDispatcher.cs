internal interface ServiceDispatcher : Svelto.ServiceLayer.IServiceRequestFactory
{
}
