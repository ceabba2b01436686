using Svelto.ECS.Legacy;

internal interface IPartDestroyable
{
    bool IsDestroyed();
    Dispatcher<IPartDestroyable, int> GetPartDestroyedDispatcher();
}
