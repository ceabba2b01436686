using Svelto.ServiceLayer;

internal interface GetCheckSum : IServiceRequest, IAnswerOnComplete<long>
{
}
