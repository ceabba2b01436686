internal interface ActivationComponent
{
    UnityEngine.ParticleSystem[] GetParticleSystems();
    bool[] GetPlayingStates();
}
