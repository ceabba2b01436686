using Svelto.ServiceLayer;

internal interface IServerStatusRequest : IServiceRequest, IServiceRequest<ServerStatusDependency>, IAnswerOnComplete<ServerStatusData>
{
}
