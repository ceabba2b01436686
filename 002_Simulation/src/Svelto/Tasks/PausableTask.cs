using System;
using System.Collections;
using Svelto.Tasks.Internal;

namespace Svelto.Tasks
{
	public class PausableTask : IEnumerator, ITaskRoutine
	{
		internal PausableTask(IRunner runner)
		{
			_runner = runner;
		}

		public object Current
		{
			get { return _stack.Current; }
		}

		public ITaskRoutine SetEnumeratorProvider(Func<IEnumerator> enumeratorProvider)
		{
			_enumeratorProvider = enumeratorProvider;
			_enumerator = null;
			return this;
		}

		public ITaskRoutine SetEnumerator(IEnumerator enumerator)
		{
			_enumerator = enumerator;
			_enumeratorProvider = null;
			return this;
		}

		public void Start(Action<Exception> onFail = null, Action onStop = null)
		{
			_onFail = onFail;
			_onStop = onStop;
			_stopped = false;
			_stack.Set(_enumeratorProvider != null ? _enumeratorProvider() : _enumerator);

			_runner.StartCoroutine(this);
		}

		public void Stop()
		{
			if (_stopped)
				return;

			_stopped = true;
			_stack.Set(null);

			if (_onStop != null)
				_onStop();
		}

		public bool MoveNext()
		{
			if (_stopped)
				return false;

			try
			{
				return _stack.MoveNext();
			}
			catch (Exception e)
			{
				_stopped = true;
				_stack.Set(null);

				if (_onFail == null)
					throw;

				_onFail(e);
				return false;
			}
		}

		public void Reset()
		{
			_stack.Set(_enumeratorProvider != null ? _enumeratorProvider() : _enumerator);
		}

		readonly IRunner _runner;
		readonly EnumeratorStack _stack = new EnumeratorStack();
		Func<IEnumerator> _enumeratorProvider;
		IEnumerator _enumerator;
		Action<Exception> _onFail;
		Action _onStop;
		bool _stopped;
	}
}
