using Svelto.ServiceLayer;

internal interface IChangeControlSettings : IServiceRequest, IAnswerOnComplete<ControlSettings>
{
}
