using System;

namespace Svelto.ServiceLayer
{
	public interface IServiceAnswer<TAnswer> : IServiceAnswerBase
	{
		Action<TAnswer> succeed { get; }
	}
}
