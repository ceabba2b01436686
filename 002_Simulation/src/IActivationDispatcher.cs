using Svelto.ECS.Legacy;

internal interface IActivationDispatcher
{
    Dispatcher<ChunkState, int> GetDispatcher();
}
