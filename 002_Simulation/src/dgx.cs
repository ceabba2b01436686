global using dgx = IFriendsListener;
