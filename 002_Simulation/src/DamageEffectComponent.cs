internal interface DamageEffectComponent
{
}
