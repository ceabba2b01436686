internal interface SoundSourceComponent
{
}
