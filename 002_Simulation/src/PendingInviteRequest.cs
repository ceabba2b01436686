global using PendingInviteRequest = IGetPendingInviteRequest;
