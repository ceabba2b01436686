global using CoreDetailsPresenter = FriendOnlineCounter;
