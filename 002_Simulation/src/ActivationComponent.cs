internal interface ActivationComponent
{
    UnityEngine.ParticleSystem[] GetParticleSystems();
    bool[] __nddd68ba560e0989b9c3bcf2c();
}
