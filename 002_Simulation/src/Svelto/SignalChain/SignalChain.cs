using UnityEngine;

namespace Svelto.SignalChain
{
	public class SignalChain
	{
		public SignalChain(Transform root)
		{
			_root = root;
		}

		public void Send<T>(T message)
		{
			IChainListener[] listeners = _root.GetComponents<IChainListener>();
			for (int i = 0; i < listeners.Length; i++)
				listeners[i].Listen(message);
		}

		public void Broadcast<T>(T message)
		{
			BroadcastDown(message, false);
		}

		public void DeepBroadcast<T>(T message)
		{
			BroadcastDown(message, true);
		}

		void BroadcastDown(object message, bool includeInactive)
		{
			IChainListener[] listeners = _root.GetComponentsInChildren<IChainListener>(includeInactive);
			for (int i = 0; i < listeners.Length; i++)
			{
				IChainListener listener = listeners[i];
				if (((Component)listener).transform == _root)
					continue;

				listener.Listen(message);
			}
		}

		readonly Transform _root;
	}
}
