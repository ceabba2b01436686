using Svelto.ServiceLayer;

internal interface mf : IServiceRequest, IAnswerOnComplete<ControlSettings>
{
}
