internal interface FriendListRequest2 : Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<FriendListHolder>
{
    void SetCancelled(bool value);
}
