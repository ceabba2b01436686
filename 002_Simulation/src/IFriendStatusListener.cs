using System.Collections.Generic;

internal interface IFriendStatusListener : IEventListener, IEventHandler<Friend, IList<Friend>>
{
}
