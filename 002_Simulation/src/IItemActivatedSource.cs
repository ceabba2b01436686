using Svelto.ECS.Legacy;

internal interface IItemActivatedSource
{
    Dispatcher<IItemActivatedSource, int> __naf48c040d3d5724a2b1b2aa4();
}
