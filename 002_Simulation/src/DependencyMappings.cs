/// <summary>
/// Calls AddBinding eight times in the constructor, each pairing its first type argument with the
/// second, so all eight bindings are in place as soon as an instance exists.
/// </summary>
sealed class DependencyMappings: BindingModuleBase, BindingModuleBase2, ServiceLayerRequestErrorHandler
{
    public DependencyMappings()
    {
        AddBinding<tu, BattleFoundHandler>();
        AddBinding<aii, LobbyJoinQueueErrorHandler>();
        AddBinding<wp, cir>();
        AddBinding<cmb, EnterBattleEventHandler>();
        AddBinding<rq, BattleCancelledHandler>();
        AddBinding<cju, ed>();
        AddBinding<bko, czc>();
        AddBinding<IDisposableHandler, BrawlVersionOutdatedHandler>();
    }
}
