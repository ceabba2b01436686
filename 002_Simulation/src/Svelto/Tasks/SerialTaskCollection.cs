using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.Tasks.Internal;

namespace Svelto.Tasks
{
	public class SerialTaskCollection : IEnumerator
	{
		public event Action onComplete;

		public SerialTaskCollection()
		{
			_tasks = new List<IEnumerator>();
		}

		public SerialTaskCollection(int initialSize)
		{
			_tasks = new List<IEnumerator>(initialSize);
		}

		public object Current
		{
			get { return _running.Current; }
		}

		public SerialTaskCollection Add(IEnumerator enumerator)
		{
			if (enumerator != null)
				_tasks.Add(enumerator);

			return this;
		}

		public SerialTaskCollection Add(ITask task)
		{
			if (task != null)
				_tasks.Add(new TaskWrapper(task));

			return this;
		}

		public bool MoveNext()
		{
			while (_index < _tasks.Count)
			{
				if (_started == false)
				{
					_running.Set(_tasks[_index]);
					_started = true;
				}

				if (_running.MoveNext())
					return true;

				_started = false;
				_index++;
			}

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
			_tasks.Clear();
			_running.Set(null);
			_index = 0;
			_started = false;
			_completed = false;
		}

		readonly List<IEnumerator> _tasks;
		readonly EnumeratorStack _running = new EnumeratorStack();
		int _index;
		bool _started;
		bool _completed;
	}
}
