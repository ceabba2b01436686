using Svelto.ServiceLayer;
using Svelto.Tasks;
using System.Collections.Generic;

internal interface ILoadPresetAvatarsRequest : IServiceRequest, ITask, IServiceRequest<IDictionary<string, FeatureToggle>>, IAnswerOnComplete<ClanLogoAnswer>
{
}
