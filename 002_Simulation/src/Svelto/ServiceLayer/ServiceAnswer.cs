using System;

namespace Svelto.ServiceLayer
{
	public class ServiceAnswer : IServiceAnswer
	{
		public ServiceAnswer(Action onSucceed)
		{
			_succeed = onSucceed;
		}

		public ServiceAnswer(Action<ServiceBehaviour> onFailed)
		{
			_failed = onFailed;
		}

		public ServiceAnswer(Action onSucceed, Action<ServiceBehaviour> onFailed)
		{
			_succeed = onSucceed;
			_failed = onFailed;
		}

		public Action succeed { get { return _succeed; } }
		public Action<ServiceBehaviour> failed { get { return _failed; } }

		readonly Action _succeed;
		readonly Action<ServiceBehaviour> _failed;
	}
}
