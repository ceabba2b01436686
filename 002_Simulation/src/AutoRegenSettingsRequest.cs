using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface AutoRegenSettingsRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<AutoRegenHealthSettingsData>
{
    void ClearCachedSettings()
    {
    }
}
