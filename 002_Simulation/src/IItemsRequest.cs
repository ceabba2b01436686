using Svelto.ServiceLayer;

internal interface IItemsRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<ClanMemberEntry[]>
{
}
