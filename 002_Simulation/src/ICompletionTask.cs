using Svelto.ServiceLayer;
using Svelto.Tasks;
using System.Collections.Generic;

internal interface ICompletionTask : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IDictionary<int, WeaponStatsData>>
{
    void __n4a6f95820b040565d24b6cb8()
    {
    }
}
