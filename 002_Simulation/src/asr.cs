using Svelto.ServiceLayer;

internal interface asr : IServiceRequest, IAnswerOnComplete
{
}
