internal interface ISoundEffectPlayer
{
}
