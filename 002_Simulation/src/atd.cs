global using atd = IClanEventListener;
