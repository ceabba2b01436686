using Svelto.ServiceLayer;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

internal interface CraftRequest : IServiceRequest, IAnswerOnComplete<WeaponTargetMap>, IServiceRequest<Dictionary<uint, uint>>
{
}
