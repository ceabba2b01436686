using Svelto.ECS.Legacy;

internal interface IMovementPlanComponent
{
    Dispatcher<IMovementPlanComponent, int> GetReferenceFramesDispatcher();
    Dispatcher<IMovementPlanComponent, int> GetLocalMovementDispatcher();
    Dispatcher<IMovementPlanComponent, int> GetPhysicsMovementDispatcher();
    Dispatcher<IMovementPlanComponent, int> GetSfxPlanDispatcher();

    Dispatcher<IMovementPlanComponent, int> __ncb2f219f3bb756f5b13d4aed() { return GetReferenceFramesDispatcher(); }
    Dispatcher<IMovementPlanComponent, int> __n3e265d7d1463232d8fdcebe9() { return GetLocalMovementDispatcher(); }
    Dispatcher<IMovementPlanComponent, int> __na94d047e9115d48bad4621ec() { return GetPhysicsMovementDispatcher(); }
    Dispatcher<IMovementPlanComponent, int> __n25a7ec6db22981c9aad08a9c() { return GetSfxPlanDispatcher(); }
}
