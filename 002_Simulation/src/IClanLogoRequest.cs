using Svelto.ServiceLayer;
using Svelto.Tasks;
using System.Collections.Generic;

internal interface IClanLogoRequest : IServiceRequest, ITask, IServiceRequest<IDictionary<string, SocialServiceLayer.ClanInfo>>, IAnswerOnComplete<ClanLogoAnswer>
{
}
