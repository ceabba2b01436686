using Svelto.ServiceLayer;

internal interface bje : IServiceRequest, IAnswerOnComplete
{
}
