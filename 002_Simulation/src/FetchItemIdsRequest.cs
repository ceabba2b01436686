using Svelto.ServiceLayer;

internal interface FetchItemIdsRequest : IServiceRequest, IAnswerOnComplete<uint[]>
{
}
