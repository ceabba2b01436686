using Svelto.ServiceLayer;

internal sealed class DefaultConfigService : ServiceRequestFactory, IServiceRequestFactory, ConfigService
{
    public DefaultConfigService()
    {
        base.AddRelation<IClanInfoRequest, ClanInfoRequest7>();
        base.AddRelation<IServiceRequest2, CachedPlayerDataRequest>();
        base.AddRelation<IAnswerableRequest, GameModeRequest>();
        base.AddRelation<bx, CurrentMachineModelRequest>();
        base.AddRelation<aai, QuitterInfoRequest>();
        base.AddRelation<ICreateMatchRequest, AuthenticatedOperationRequest, MatchSetup>();
    }
}
