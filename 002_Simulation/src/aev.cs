using Svelto.ServiceLayer;

internal interface aev : IServiceRequest, IServiceRequest<uint>, IAnswerOnComplete
{
}
