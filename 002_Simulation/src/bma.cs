using Svelto.ServiceLayer;

internal interface bma : IServiceRequest, IServiceRequest<dpd>, IAnswerOnComplete
{
}
