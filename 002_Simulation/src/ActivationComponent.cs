internal interface ActivationComponent
{
    UnityEngine.ParticleSystem[] __ne099cd1a2898c551fafc12f0();
    bool[] __nddd68ba560e0989b9c3bcf2c();
}
