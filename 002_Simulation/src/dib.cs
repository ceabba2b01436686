global using dib = IPlatoonUpdateListener;
