using SinglePlayerServiceLayer.Photon;
using System.Collections.Generic;

internal interface IRequestPayload2 : global::Svelto.ServiceLayer.IServiceRequest, global::Svelto.ServiceLayer.IAnswerOnComplete, global::Svelto.ServiceLayer.IServiceRequest<Dictionary<string, object>>
{
}
