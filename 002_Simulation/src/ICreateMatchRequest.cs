using Svelto.ServiceLayer;

internal interface ICreateMatchRequest : IServiceRequest, IServiceRequest<MatchSetup>, IAnswerOnComplete<int>
{
}
