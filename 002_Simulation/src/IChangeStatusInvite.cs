using Svelto.ServiceLayer;
using System.Collections.Generic;

internal interface IChangeStatusInvite : IServiceRequest, IAnswerOnComplete<IList<Friend>>, IServiceRequest<string>
{
}
