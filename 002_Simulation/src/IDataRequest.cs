using Svelto.ServiceLayer;

internal interface IDataRequest : IServiceRequest, IAnswerOnComplete<IdListHolder>, IServiceRequest<IdListHolder>
{
}
