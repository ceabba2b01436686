internal interface FriendListRequest2 : Svelto.ServiceLayer.IServiceRequest, Svelto.Tasks.IAbstractTask, Svelto.Tasks.ITask, Svelto.ServiceLayer.IAnswerOnComplete<FriendListHolder>
{
    void SetCancelled(bool value);
    void __nfbda841a06c7e92cc17f34c9(bool value) { SetCancelled(value); }
}
