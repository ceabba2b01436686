using System;

namespace Svelto.ServiceLayer
{
	public interface IServiceAnswer : IServiceAnswerBase
	{
		Action succeed { get; }
	}
}
