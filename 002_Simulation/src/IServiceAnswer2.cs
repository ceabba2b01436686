using Svelto.ServiceLayer;

internal interface IServiceAnswer2 : IServiceRequest, IAnswerOnComplete
{
}
