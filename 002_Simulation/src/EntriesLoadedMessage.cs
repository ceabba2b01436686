global using EntriesLoadedMessage = IClanDataListener;
