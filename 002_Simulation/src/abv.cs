using Svelto.ServiceLayer;

internal interface abv : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete
{
}
