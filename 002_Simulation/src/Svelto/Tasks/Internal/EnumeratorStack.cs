using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Svelto.Tasks.Internal
{
	sealed class EnumeratorStack
	{
		public object Current
		{
			get { return _current; }
		}

		public void Set(IEnumerator enumerator)
		{
			_stack.Clear();
			_yielded.Clear();
			_current = null;

			if (enumerator != null)
				_stack.Push(enumerator);
		}

		public bool MoveNext()
		{
			_current = null;

			while (_stack.Count > 0)
			{
				IEnumerator top = _stack.Peek();

				if (top.MoveNext() == false)
				{
					_stack.Pop();

					if (_stack.Count > 0 && _yielded.Remove(top) == false)
						return true;

					continue;
				}

				_yielded.Add(top);

				object yielded = top.Current;
				IEnumerator nested = ToEnumerator(yielded);

				if (nested != null)
				{
					_stack.Push(nested);
					continue;
				}

				_current = yielded;
				return true;
			}

			return false;
		}

		internal static IEnumerator ToEnumerator(object yielded)
		{
			if (yielded == null || yielded is YieldInstruction)
				return null;

			ITask task = yielded as ITask;
			if (task != null)
				return new TaskWrapper(task);

			IEnumerator enumerator = yielded as IEnumerator;
			if (enumerator != null)
				return enumerator;

			Array array = yielded as Array;
			if (array != null)
			{
				ParallelTaskCollection parallelTasks = new ParallelTaskCollection();
				for (int i = 0; i < array.Length; i++)
				{
					IEnumerator element = ToEnumerator(array.GetValue(i));
					if (element != null)
						parallelTasks.Add(element);
				}

				return parallelTasks;
			}

			return null;
		}

		readonly Stack<IEnumerator> _stack = new Stack<IEnumerator>();
		readonly HashSet<IEnumerator> _yielded = new HashSet<IEnumerator>(ReferenceEqualityComparer.Instance);
		object _current;
	}
}
