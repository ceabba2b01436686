using Svelto.ServiceLayer;

internal interface der : IServiceRequest, IAnswerOnComplete
{
}
