/// <summary>
/// Declares four pairings between request or task types to its RequestRelations base through
/// AddRelation, all in the constructor.
/// </summary>
internal sealed class ComponentRelations : RequestRelations
{
    public ComponentRelations()
    {
        this.AddRelation<CubeInfoRequest, CubeTypeCatalogRequest>();
        this.AddRelation<ICompletionTask, bgz>();
        this.AddRelation<IRequestCompletion, FetchDataRequest>();
        this.AddRelation<AutoRegenSettingsRequest, AutoRegenHealthSettingsRequest2>();
    }
}
