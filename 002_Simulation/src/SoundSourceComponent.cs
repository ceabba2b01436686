internal interface SoundSourceComponent
{
    UnityEngine.GameObject audioGO { get; }
}
