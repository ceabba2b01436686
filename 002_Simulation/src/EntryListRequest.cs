using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal interface EntryListRequest : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<uint, CachedEntry>>
{
}
