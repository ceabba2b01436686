/*
 * Keeps the Friend list given at construction; the field reference cannot be reassigned.
 */
using System.Collections.Generic;

internal sealed class FriendListHolder
{
    public readonly IList<Friend> Friends;

    public FriendListHolder(IList<Friend> friends)
    {
        Friends = friends;
    }
}
