using System;

namespace Svelto.ServiceLayer
{
	public class ServiceAnswer<TAnswer> : IServiceAnswer<TAnswer>
	{
		public ServiceAnswer(Action<TAnswer> onSucceed)
		{
			_succeed = onSucceed;
		}

		public ServiceAnswer(Action<TAnswer> onSucceed, Action<ServiceBehaviour> onFailed)
		{
			_succeed = onSucceed;
			_failed = onFailed;
		}

		public Action<TAnswer> succeed { get { return _succeed; } }
		public Action<ServiceBehaviour> failed { get { return _failed; } }

		readonly Action<TAnswer> _succeed;
		readonly Action<ServiceBehaviour> _failed;
	}
}
