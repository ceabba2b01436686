using Svelto.ECS.Legacy;

internal interface IItemActivatedSource
{
    Dispatcher<IItemActivatedSource, int> GetOnActivated();
}
