using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IAcceptFriendInviteRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<IList<Friend>>
{
}
