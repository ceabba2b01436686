using Svelto.ServiceLayer;

internal interface AnalyticsRequest : IServiceRequest, IAnswerOnComplete
{
}
