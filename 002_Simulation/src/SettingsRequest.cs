/*
 * Service request answered with a ServiceStatusEvent, with a Refresh call.
 */
using Svelto.ServiceLayer;

internal interface SettingsRequest : IServiceRequest, IAnswerOnComplete<ServiceStatusEvent>
{
    void Refresh();
}
