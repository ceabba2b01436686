/*
 * Holds one entity's timer, sound and event-sender components under a single node ID.
 */
using Svelto.ECS;

internal sealed class VehicleNode2:NodeWithID
{
    public CountdownTimer timer;
    public SoundEventSet wheels;
    public IAudioGameObjectComponent soundSource;
    public SoundPlaybackState damage;
    public SoundFadeSettings fade;
    public IntEventSender intSender;
}
