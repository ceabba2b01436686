using Svelto.ServiceLayer;
using Svelto.Tasks;

internal interface AutoRegenSettingsRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<AutoRegenHealthSettingsData>
{
    void __n4a6f95820b040565d24b6cb8()
    {
    }
}
