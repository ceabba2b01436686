using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IGetFriendStratInfoOperation : IServiceRequest, IAnswerOnComplete, IAbstractTask, ITask, IServiceRequest<StratUserData>
{
}
