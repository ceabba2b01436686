using Svelto.ServiceLayer;

internal interface vj : IServiceRequest, IAnswerOnComplete
{
}
