using ProtoBuf;
using Simulation.Hardware.Weapons;
using Simulation;
using Svelto.ServiceLayer;

internal interface coi : IServiceRequest, Svelto.ServiceLayer.IServiceRequest<Svelto.DataStructures.ReadOnlyDictionary<string, FeatureToggle>>
{
}
