using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal interface IServiceAnswerSource : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<string, FeatureToggle>>
{
}
