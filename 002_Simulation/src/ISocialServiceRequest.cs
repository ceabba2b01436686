using Network.Events;
using Simulation.SinglePlayer;
using Simulation;
using Svelto.ServiceLayer;

internal interface ISocialServiceRequest : IServiceRequest, IAnswerOnComplete
{
}
