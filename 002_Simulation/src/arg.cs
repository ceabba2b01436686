global using arg = IPlatoonEventListener;
