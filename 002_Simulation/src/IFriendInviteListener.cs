global using IFriendInviteListener = IFriendEventListener;
