global using ClanInvitationReceived = IPlatoonUpdateListener;
