global using dhi = IFriendStatusListener;
