using Services.Web.Photon.Responses;
using Svelto.ServiceLayer;

internal interface IRequestLoadPlayerPointsAndLevelTrait : IServiceRequest, IAnswerOnComplete<PointsAndLevel>
{
}
