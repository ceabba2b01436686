using Svelto.ServiceLayer;

internal interface uy : IServiceRequest, IAnswerOnComplete<cbf>
{
}
