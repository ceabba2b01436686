using System.Collections.Generic;

internal interface IFriendsResponder : IEventListener, IEventHandler3<IList<Friend>>
{
}
