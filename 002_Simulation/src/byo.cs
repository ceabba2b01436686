global using byo = IPlatoonChangeListener;
