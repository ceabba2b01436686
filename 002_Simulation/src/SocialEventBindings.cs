/// <summary>
/// Binding module that registers its whole table in the constructor, so it is complete as soon as
/// it is created. Each of the twenty-seven AddBinding calls pairs a first type, mostly an
/// interface, with a handler type; every pair is distinct, and no binding is added or removed later
/// in this class. Changing what a type is bound to means editing its line here, and adding a
/// handler means adding a new AddBinding line with its type pair.
/// </summary>
internal sealed class SocialEventBindings : BindingModuleBase, BindingModuleBase2, IBindingsProvider
{
    public SocialEventBindings()
    {
        this.AddBinding<IFriendsResponder, FriendsOfflineEventHandler>();
        this.AddBinding<IEventSubscriber2, FriendInviteAcceptedHandler>();
        this.AddBinding<IEventResponder, FriendInviteCancelledHandler>();
        this.AddBinding<IFriendEventListener, FriendEventHandler>();
        this.AddBinding<UserUpdateCommand, FriendRemovedEventHandler>();
        this.AddBinding<IFriendStatusListener, FriendStatusEventHandler>();
        this.AddBinding<IFriendsListener, FriendInviteDeclinedHandler>();
        this.AddBinding<IEventHandler2, KickedFromPlatoonEventHandler>();
        this.AddBinding<IPlatoonEventListener, PlatoonEventHandler>();
        this.AddBinding<IPlatoonChangeListener, PlatoonChangeHandler>();
        this.AddBinding<IPlatoonUpdateListener, PlatoonUpdateHandler>();
        this.AddBinding<ISocialEvent, PlatoonMemberAddedHandler>();
        this.AddBinding<IPhotonHandler, PlatoonMemberLeftHandler>();
        this.AddBinding<IPlatoonStatusListener, PlatoonStatusHandler>();
        this.AddBinding<IPlatoonInviteListener, PlatoonInviteEventHandler>();
        this.AddBinding<LoadoutChangedEvent, SocialEventHandler>();
        this.AddBinding<IAvatarListener, UserAvatarUpdatedHandler>();
        this.AddBinding<IClanInviteListener, ClanInviteReceivedHandler>();
        this.AddBinding<MembersLoadRequest, ClanMemberJoinedHandler>();
        this.AddBinding<MembersRefreshRequest, ClanMembersRefreshHandler>();
        this.AddBinding<IClanEventSource, ClanRemovalEventHandler>();
        this.AddBinding<IClanEventListener, ClanEventHandler>();
        this.AddBinding<MembersSortedMessage, ClanMembersEventHandler>();
        this.AddBinding<ClanAvatarUpdate, ClanInfoHandler>();
        this.AddBinding<IClanRenameListener, ClanRenamedEventHandler>();
        this.AddBinding<MemberStatusRequest, ClanMemberXpChangedEvent>();
        this.AddBinding<IClanDataListener, ClanDataEventHandler>();
    }
}
