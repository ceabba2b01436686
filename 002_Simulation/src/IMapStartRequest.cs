using Simulation;
using Svelto.ServiceLayer;

internal interface IMapStartRequest : IServiceRequest, IAnswerOnComplete<string>
{
}
