using Svelto.ServiceLayer;

internal interface cpn : IServiceRequest, IServiceRequest<SerializedCounts>, IAnswerOnComplete
{
}
