using Svelto.ServiceLayer;

internal interface dqm : IServiceRequest, IAnswerOnComplete
{
}
