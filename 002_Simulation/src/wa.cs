using Svelto.ECS.Legacy;

internal interface wa
{
    Dispatcher<wa, int> GetWeaponEventDispatcher();

    Dispatcher<wa, ccp> GetOnVisibilityChanged();
}
