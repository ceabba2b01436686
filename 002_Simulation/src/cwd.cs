using Simulation.Hardware.Weapons;
using Svelto.ServiceLayer;

internal interface cwd : IServiceRequest, IServiceRequest<yx>, IAnswerOnComplete
{
}
