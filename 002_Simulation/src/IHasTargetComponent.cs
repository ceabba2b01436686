internal interface IHasTargetComponent
{
    bool HasTarget();
}
