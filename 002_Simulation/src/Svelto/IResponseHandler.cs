using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IResponseHandler : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<byte[]>, IServiceRequest<NamedCount>
{
}
