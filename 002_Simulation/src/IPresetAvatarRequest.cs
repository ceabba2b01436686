using System.Collections.Generic;
using Svelto.ServiceLayer;

internal interface IPresetAvatarRequest : IServiceRequest, IServiceRequest<IDictionary<string, FeatureToggle>>
{
}
