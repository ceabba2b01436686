internal interface ServiceContainer : Svelto.ServiceLayer.IServiceRequestFactory
{
}
