using Svelto.ESX;
using Svelto.ObjectManagement;
using Svelto.ServiceLayer;
using Svelto.WeakEvents;

internal interface IRoomOperation : IServiceRequest, IAnswerOnComplete, IServiceRequest<CaseInsensitiveKey>
{
}
