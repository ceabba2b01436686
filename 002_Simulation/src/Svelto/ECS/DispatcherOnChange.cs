using System.Collections.Generic;
using Svelto.ECS.Legacy;

namespace Svelto.ECS
{
	public class DispatcherOnChange<T> : Dispatcher<int, T>
	{
		public DispatcherOnChange(int senderID) : base(senderID)
		{
		}

		public T value
		{
			get { return _value; }
			set
			{
				if (EqualityComparer<T>.Default.Equals(_value, value) == false)
				{
					_value = value;
					Dispatch(ref value);
				}
			}
		}

		public void NotifyOnDataChange(System.Action<int, T> action)
		{
			subscribers += action;
		}

		public void StopNotifyOnDataChange(System.Action<int, T> action)
		{
			subscribers -= action;
		}

		T _value;
	}
}
