using Svelto.ServiceLayer;

internal interface yb : IServiceRequest, IAnswerOnComplete
{
}
