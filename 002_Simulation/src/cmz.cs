global using cmz = IClanInviteListener;
