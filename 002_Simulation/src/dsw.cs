using Svelto.ServiceLayer;

internal interface dsw : IServiceRequest, IAnswerOnComplete
{
}
