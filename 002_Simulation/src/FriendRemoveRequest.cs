using Simulation.Hardware.Weapons;
using Svelto.ServiceLayer;

internal interface FriendRemoveRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<FriendListResponse>
{
}
