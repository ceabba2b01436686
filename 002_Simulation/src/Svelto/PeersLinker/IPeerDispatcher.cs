using System;

namespace Svelto.PeersLinker
{
	public interface IPeerDispatcher : IPeer
	{
		event Action<object, object[]> notify;
	}
}
