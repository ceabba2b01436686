using Simulation.Hardware.Weapons;
using Svelto.ServiceLayer;

internal interface SubmitRatingRequest : IServiceRequest, IServiceRequest<ShotCounters>, IAnswerOnComplete
{
}
