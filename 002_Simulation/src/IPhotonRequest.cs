using Svelto.ServiceLayer;

internal interface IPhotonRequest : IServiceRequest, IServiceRequest<SquadRoster>
{
}
