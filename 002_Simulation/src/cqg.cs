using Svelto.ServiceLayer;

internal interface cqg : IServiceRequest, IAnswerOnComplete<UintValueHolder>, IServiceRequest<UintValueHolder>
{
}
