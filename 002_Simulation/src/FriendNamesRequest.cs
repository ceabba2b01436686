using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface FriendNamesRequest : IServiceRequest, IAnswerOnComplete<HashSet<string>>
{
}
