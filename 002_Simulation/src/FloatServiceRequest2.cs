using Svelto.ServiceLayer;

internal interface FloatServiceRequest2 : IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete<bool>, Svelto.ServiceLayer.IServiceRequest<float>
{
}
