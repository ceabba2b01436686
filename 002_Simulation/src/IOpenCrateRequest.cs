using Svelto.ServiceLayer;

internal interface IOpenCrateRequest : IServiceRequest, IAnswerOnComplete, IServiceRequest<int>
{
}
