internal interface IGameServiceFactory : Svelto.ServiceLayer.IServiceRequestFactory
{
}
