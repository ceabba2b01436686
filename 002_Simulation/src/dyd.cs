using Svelto.ServiceLayer;

internal interface dyd : IServiceRequest, IAnswerOnComplete
{
}
