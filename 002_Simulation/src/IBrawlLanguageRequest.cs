internal interface IBrawlLanguageRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<Services.Web.BrawlOverrideLanguageStrings>
{
    void ClearCache();
}
