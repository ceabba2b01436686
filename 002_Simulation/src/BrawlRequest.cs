using Svelto.ServiceLayer;

internal interface BrawlRequest : IServiceRequest, IAnswerOnComplete<GetBrawlRequestResult>
{
}
