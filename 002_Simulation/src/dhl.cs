using ProtoBuf;
using Simulation.Hardware.Weapons;
using Simulation;

internal interface dhl : Svelto.ServiceLayer.IServiceRequest, Svelto.ServiceLayer.IAnswerOnComplete, Svelto.ServiceLayer.IServiceRequest<string>
{
}
