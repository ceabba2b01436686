using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IRequestCompletion : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<PowerCurve>
{
    void ClearCachedResult()
    {
    }
}
