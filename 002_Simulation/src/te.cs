using Svelto.ServiceLayer;

internal interface te : IServiceRequest, IServiceRequest<cev>, IAnswerOnComplete
{
}
