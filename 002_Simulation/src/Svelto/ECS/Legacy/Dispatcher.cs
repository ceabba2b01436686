using System;

namespace Svelto.ECS.Legacy
{
	public class Dispatcher<S, T>
	{
		public event Action<S, T> subscribers;

		public Dispatcher(S sender)
		{
			_sender = sender;
		}

		public void Dispatch(ref T value)
		{
			if (subscribers != null)
				subscribers(_sender, value);
		}

		readonly S _sender;
	}
}
