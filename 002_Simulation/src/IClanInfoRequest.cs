using Svelto.DataStructures;
using Svelto.ServiceLayer;

internal interface IClanInfoRequest : IServiceRequest, IAnswerOnComplete<ReadOnlyDictionary<string, SocialServiceLayer.ClanInfo>>
{
}
