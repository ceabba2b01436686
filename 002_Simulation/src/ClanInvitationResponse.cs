global using ClanInvitationResponse = IPlatoonStatusListener;
