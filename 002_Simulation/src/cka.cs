using Svelto.ServiceLayer;

internal interface cka : IServiceRequest, IAnswerOnComplete
{
}
