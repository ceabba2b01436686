using Svelto.ServiceLayer;

internal interface tl : IServiceRequest, IServiceRequest<cev>, IAnswerOnComplete
{
}
