/// <summary>
/// Mutable holder for a single recycler action type, with no behaviour.
/// </summary>
sealed class RecyclerActionHolder
{
    public Mothership.Recycler.RecyclerActionType ActionType;
}
