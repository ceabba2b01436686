using Svelto.ECS.Legacy;

internal interface wa
{
    Dispatcher<wa, int> GetWeaponEventDispatcher();

    Dispatcher<wa, ccp> __nd7ae8fd4ede8ee05d60c6a6e();
}
