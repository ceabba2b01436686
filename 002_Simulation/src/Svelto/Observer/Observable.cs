using System;

namespace Svelto.Observer
{
	public class Observable
	{
		public event Action Notify;

		public void Dispatch()
		{
			if (Notify != null)
				Notify();
		}
	}
}
