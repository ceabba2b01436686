using Svelto.ServiceLayer;
using System.Collections.Generic;

internal interface cct : IServiceRequest, IServiceRequest<HashSet<uint>>
{
}
