internal interface dmb : Svelto.ServiceLayer.IServiceRequestFactory
{
}
