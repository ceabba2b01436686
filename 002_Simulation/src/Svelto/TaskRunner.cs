using System;
using System.Collections;
using Svelto.Tasks;
using Svelto.Tasks.Internal;

public class TaskRunner
{
	public static TaskRunner Instance
	{
		get
		{
			if (_instance == null)
				_instance = new TaskRunner();

			return _instance;
		}
	}

	public void Run(Func<IEnumerator> taskGenerator)
	{
		AllocateNewTaskRoutine().SetEnumeratorProvider(taskGenerator).Start();
	}

	public void Run(IEnumerator task)
	{
		AllocateNewTaskRoutine().SetEnumerator(task).Start();
	}

	public ITaskRoutine AllocateNewTaskRoutine()
	{
		return new PausableTask(_runner);
	}

	static TaskRunner _instance;

	readonly IRunner _runner = new MonoRunner();
}
