using Loot;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using System.Globalization;

internal interface CubeRarityRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<Svelto.DataStructures.ReadOnlyDictionary<uint, CubeRarityData>>
{
}
