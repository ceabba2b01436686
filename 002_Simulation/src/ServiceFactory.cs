internal interface ServiceFactory : Svelto.ServiceLayer.IServiceRequestFactory
{
}
