internal interface IAudioGameObjectComponent
{
}
