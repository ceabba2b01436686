using Svelto.ServiceLayer;

internal interface IClanResponse : IServiceRequest, IAnswerOnComplete, IServiceRequest<ClanInfo2>
{
}
