internal interface IGetFriendRequest
{
}
