using System;
using System.Collections;

namespace Svelto.Tasks
{
	public interface ITaskRoutine
	{
		ITaskRoutine SetEnumeratorProvider(Func<IEnumerator> enumeratorProvider);

		ITaskRoutine SetEnumerator(IEnumerator enumerator);

		void Start(Action<Exception> onFail = null, Action onStop = null);

		void Stop();
	}
}
