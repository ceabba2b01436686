using Svelto.ServiceLayer;
using Svelto.Tasks;
using System.Collections.Generic;

internal interface IGetMapDataRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<Dictionary<uint, uint>>
{
}
