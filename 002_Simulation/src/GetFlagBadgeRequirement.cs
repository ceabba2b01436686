internal interface GetFlagBadgeRequirement : Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<System.Collections.Generic.IDictionary<uint, uint>>
{
}
