using Svelto.ECS.Legacy;

internal interface IMovementPlanComponent
{
    Dispatcher<IMovementPlanComponent, int> GetReferenceFramesDispatcher();
    Dispatcher<IMovementPlanComponent, int> GetLocalMovementDispatcher();
    Dispatcher<IMovementPlanComponent, int> GetPhysicsMovementDispatcher();
    Dispatcher<IMovementPlanComponent, int> GetSfxPlanDispatcher();
}
