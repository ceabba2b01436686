using Svelto.ServiceLayer;

internal interface aeg : IServiceRequest, IAnswerOnComplete
{
}
