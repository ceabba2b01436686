/*
 * A service request factory and dispatcher whose constructor registers thirteen type relations
 * with the base class: nine with three type arguments and four with two. Each request kind needs
 * its relation registered here before the factory can pair those types.
 */
using Svelto.ServiceLayer;

internal sealed class ServiceRelationRegistry : ServiceRequestFactory, IServiceRequestFactory, ServiceDispatcher
{
	public ServiceRelationRegistry()
	{
		base.AddRelation<cwd, AuthenticationRequest, yx>();
		base.AddRelation<bma, vi, dpd>();
		base.AddRelation<IStatsRequest3, UpdateProfileRequest, StatsData>();
		base.AddRelation<FriendNamesRequest, CachedNamesRequest>();
		base.AddRelation<FriendStatusRequest, PlayerNameRequest3, string>();
		base.AddRelation<FriendRemoveRequest, UnblockPlayerRequest, string>();
		base.AddRelation<te, dhs, cev>();
		base.AddRelation<IRoomOperation, RoomJoinRequest2, CaseInsensitiveKey>();
		base.AddRelation<vj, beu>();
		base.AddRelation<tl, dmo, cev>();
		base.AddRelation<IStringArrayResponse, ServerStringArrayRequest>();
		base.AddRelation<ICubeTypesQuery, GetCubeTypesRequest>();
		base.AddRelation<IChatUserNameRequest, ChatUserNameRequest, string>();
	}
}
