using Svelto.ServiceLayer;

internal interface ScaleRequest : IServiceRequest, IAnswerOnComplete<float>
{
}
