using Svelto.ServiceLayer;

internal interface CrateThresholdsRequest : IServiceRequest, IAnswerOnComplete<IndexHolder>
{
}
