using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal interface CubeCountsRequest : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<CubeTypeID, uint>>
{
}
