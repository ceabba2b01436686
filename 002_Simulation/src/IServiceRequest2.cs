using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal interface IServiceRequest2 : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<string, PlayerDataDependency>>
{
}
