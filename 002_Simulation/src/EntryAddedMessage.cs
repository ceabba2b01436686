global using EntryAddedMessage = IClanInviteListener;
