using SocialServiceLayer.Photon;
using Svelto.ServiceLayer;

internal interface IGetNewPreviousBattleRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<GetNewPreviousBattleRequestData>
{
}
