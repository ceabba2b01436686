using Services.Web.Photon;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface cze : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ValidateRobotForBrawlResult>
{
}
