/*
 * Holds a replaceable friend list; GetFriends returns the exact list reference last stored.
 */
using System.Collections.Generic;

sealed class FriendListHolder2
{
    IList<Friend> _friends;

    public FriendListHolder2(IList<Friend> friends)
    {
        SetFriends(friends);
    }

    public IList<Friend> GetFriends()
    {
        return _friends;
    }

    public void SetFriends(IList<Friend> newFriends)
    {
        _friends = newFriends;
    }
}
