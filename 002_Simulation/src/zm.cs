using Svelto.ServiceLayer;

internal interface zm : IServiceRequest, IAnswerOnComplete<bool>
{
}
