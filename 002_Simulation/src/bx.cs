using Svelto.ServiceLayer;

internal interface bx : IServiceRequest, IAnswerOnComplete<byte[]>
{
}
