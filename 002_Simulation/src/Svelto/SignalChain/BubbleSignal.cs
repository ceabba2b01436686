using UnityEngine;

namespace Svelto.SignalChain
{
	public class BubbleSignal<T>
	{
		public BubbleSignal(Transform node)
		{
			_node = node;
		}

		public void Dispatch<M>(M message)
		{
			for (Transform current = _node.parent; current != null; current = current.parent)
			{
				IChainListener[] listeners = current.GetComponents<IChainListener>();
				for (int i = 0; i < listeners.Length; i++)
					listeners[i].Listen(message);

				if (current.GetComponent<T>() != null)
					return;
			}
		}

		public void TargetedDispatch<M>(M message)
		{
			IChainListener root = FindRoot() as IChainListener;
			if (root != null)
				root.Listen(message);
		}

		public void DeepDispatch<M>(M message)
		{
			Component root = FindRoot() as Component;
			if (root != null)
				new SignalChain(root.transform).DeepBroadcast(message);
		}

		object FindRoot()
		{
			for (Transform current = _node; current != null; current = current.parent)
			{
				T root = current.GetComponent<T>();
				if (root != null)
					return root;
			}

			return null;
		}

		readonly Transform _node;
	}
}
