using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface IRequestCompletion : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<PowerCurve>
{
    void __n4a6f95820b040565d24b6cb8()
    {
    }
}
