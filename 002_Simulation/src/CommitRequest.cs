using Svelto.ServiceLayer;
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;

internal interface CommitRequest : IServiceRequest, IAnswerOnComplete<WeaponTargetMap>, IServiceRequest<Dictionary<uint, uint>>
{
}
