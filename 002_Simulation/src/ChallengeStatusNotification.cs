global using ChallengeStatusNotification = IClanInviteListener;
