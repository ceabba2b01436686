internal interface IBrawlLanguageRequest : Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IServiceRequest<string>, Svelto.ServiceLayer.IAnswerOnComplete<Services.Web.BrawlOverrideLanguageStrings>
{
    void __n4a6f95820b040565d24b6cb8()
    {
    }
}
