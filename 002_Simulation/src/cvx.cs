global using cvx = IPlatoonInviteListener;
