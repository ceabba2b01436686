/// <summary>
/// Registers a single request relation, ITaskCompletion with MatchStateRequest, at construction.
/// </summary>
internal class RelationRegistrar : RequestRelations
{
	public RelationRegistrar()
	{
		this.AddRelation<ITaskCompletion, MatchStateRequest>();
	}
}
