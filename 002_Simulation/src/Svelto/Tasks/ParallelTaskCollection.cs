using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.Tasks.Internal;

namespace Svelto.Tasks
{
	public class ParallelTaskCollection : IEnumerator
	{
		public event Action onComplete;

		public object Current
		{
			get { return _current; }
		}

		public ParallelTaskCollection Add(IEnumerator enumerator)
		{
			if (enumerator != null)
			{
				EnumeratorStack running = new EnumeratorStack();
				running.Set(enumerator);
				_running.Add(running);
			}

			return this;
		}

		public ParallelTaskCollection Add(IEnumerable enumerable)
		{
			if (enumerable != null)
				Add(enumerable.GetEnumerator());

			return this;
		}

		public ParallelTaskCollection Add(ITask task)
		{
			if (task != null)
				Add(new TaskWrapper(task));

			return this;
		}

		public void Run()
		{
			TaskRunner.Instance.Run(this);
		}

		public bool MoveNext()
		{
			_current = null;

			for (int i = 0; i < _running.Count; i++)
			{
				EnumeratorStack running = _running[i];
				if (running.MoveNext())
				{
					if (_current == null)
						_current = running.Current;
				}
				else
				{
					_running.RemoveAt(i--);
				}
			}

			if (_running.Count > 0)
				return true;

			if (_completed == false)
			{
				_completed = true;
				if (onComplete != null)
					onComplete();
			}

			return false;
		}

		public void Reset()
		{
			_running.Clear();
			_current = null;
			_completed = false;
		}

		readonly List<EnumeratorStack> _running = new List<EnumeratorStack>();
		object _current;
		bool _completed;
	}
}
