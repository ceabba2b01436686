using System;

namespace Svelto.ServiceLayer
{
	public interface IServiceAnswerBase
	{
		Action<ServiceBehaviour> failed { get; }
	}
}
