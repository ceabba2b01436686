global using ChallengeSeenDurationNotification = IClanDataListener;
