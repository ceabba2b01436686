using System;
using System.Collections.Generic;

internal abstract class ObserverBase<TAction> : PhotonEventDispatcher<TAction> where TAction : class
{
}
