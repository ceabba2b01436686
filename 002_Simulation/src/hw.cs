global using hw = IClanDataListener;
