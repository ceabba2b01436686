global using InvitationChange = IPlatoonInviteListener;
