using Svelto.ServiceLayer;

internal interface uq : IServiceRequest, IAnswerOnComplete, IServiceRequest<bool>
{
}
