/*
 * Component with one call to stop its audio.
 */
using Svelto.ES.Legacy;

internal interface IAudioStoppable : IComponent
{
    void StopAudio();
}
