using Svelto.ECS.Legacy;

internal interface ModelView
{
    bool teleportActivated { get; }
    Dispatcher<ModelView, int> teleportStarted { get; }
    Dispatcher<ModelView, int> teleportEnded { get; }
}
