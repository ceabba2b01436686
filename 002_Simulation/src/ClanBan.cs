global using ClanBan = IClanEventListener;
