using Svelto.ServiceLayer;

internal interface RadiusRequest : IServiceRequest, IAnswerOnComplete<TimedEventInfo>
{
}
