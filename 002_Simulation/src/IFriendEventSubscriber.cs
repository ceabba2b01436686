global using IFriendEventSubscriber = IFriendEventListener;
