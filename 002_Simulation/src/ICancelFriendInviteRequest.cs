using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface ICancelFriendInviteRequest : IServiceRequest, IServiceRequest<string>, IAnswerOnComplete<IList<Friend>>
{
}
