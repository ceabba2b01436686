using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IPlayerPremiumRequest : IServiceRequest, ITask, IAnswerOnComplete<ScaleFactorData>
{
}
