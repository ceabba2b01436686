using Svelto.ServiceLayer;
using Svelto.Tasks;
using System.Collections.Generic;

internal interface ICompletionTask : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<IDictionary<int, WeaponStatsData>>
{
    void ClearCache()
    {
    }
}
