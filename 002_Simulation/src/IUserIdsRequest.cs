using Svelto.ServiceLayer;

internal interface IUserIdsRequest : IServiceRequest, IAnswerOnComplete<uint[]>
{
}
