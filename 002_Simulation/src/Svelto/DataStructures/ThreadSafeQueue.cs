using System.Collections.Generic;

namespace Svelto.DataStructures
{
	public class ThreadSafeQueue<T>
	{
		public int Count
		{
			get
			{
				lock (_queue)
					return _queue.Count;
			}
		}

		public void Enqueue(T item)
		{
			lock (_queue)
				_queue.Enqueue(item);
		}

		public void DequeueAll(FasterList<T> list)
		{
			lock (_queue)
			{
				while (_queue.Count > 0)
					list.Add(_queue.Dequeue());
			}
		}

		public void Clear()
		{
			lock (_queue)
				_queue.Clear();
		}

		readonly Queue<T> _queue = new Queue<T>();
	}
}
