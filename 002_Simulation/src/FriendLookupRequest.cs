using Svelto.ServiceLayer;
using System.Collections.Generic;

internal interface FriendLookupRequest : IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>
{
}
