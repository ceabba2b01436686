using Svelto.ServiceLayer;

internal sealed class DefaultServiceFactory : ServiceRequestFactory, IServiceRequestFactory, ServiceFactory
{
	public DefaultServiceFactory()
	{
		base.AddRelation<IRequestMarker2, GetLoginStatusRequest>();
		base.AddRelation<DevMessageRequest, GetDevMessageRequest>();
	}
}
