using Fabric;
using Simulation;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface ReviewStatusRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<UserReviewStatus>
{
}
