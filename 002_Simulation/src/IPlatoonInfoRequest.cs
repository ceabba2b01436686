using Svelto.ServiceLayer;

internal interface IPlatoonInfoRequest : IServiceRequest, IAnswerOnComplete
{
}
