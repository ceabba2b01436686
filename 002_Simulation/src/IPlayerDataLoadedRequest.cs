using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal interface IPlayerDataLoadedRequest : IServiceRequest<ReadOnlyDictionary<string, PlayerDataDependency>>
{
}
