using System.Collections;

namespace Svelto.Tasks
{
	public class TaskWrapper : IEnumerator
	{
		public TaskWrapper(ITask task)
		{
			_task = task;
		}

		public object Current
		{
			get { return null; }
		}

		public bool MoveNext()
		{
			if (_executed == false)
			{
				_executed = true;
				_task.Execute();
			}

			return _task.isDone == false;
		}

		public void Reset()
		{
			_executed = false;
		}

		readonly ITask _task;
		bool _executed;
	}
}
