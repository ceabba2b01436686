using System;
using System.Collections;
using System.Collections.Generic;
using Svelto.DataStructures;
using UnityEngine;

namespace Svelto.Tasks.Internal
{
	sealed class MonoRunner : IRunner
	{
		public bool paused
		{
			get { return _paused; }
			set { _paused = value; }
		}

		public bool stopped
		{
			get { return _stopped; }
		}

		public int numberOfRunningTasks
		{
			get { return _tasks.Count; }
		}

		public void StopAllCoroutines()
		{
			_stopped = true;
			_newTasks.Clear();
			_tasks.Clear();
			_waiting.Clear();

			if (_behaviour != null)
				_behaviour.StopAllCoroutines();
		}

		public void StartCoroutineThreadSafe(PausableTask task)
		{
			if (task != null)
				_newTasks.Enqueue(task);
		}

		public void StartCoroutine(PausableTask task)
		{
			_stopped = false;
			_waiting.Remove(task);

			if (Step(task) && _tasks.Contains(task) == false)
			{
				EnsureBehaviour();
				_tasks.Add(task);
			}
		}

		void EnsureBehaviour()
		{
			if (_behaviour != null)
				return;

			GameObject runnerObject = new GameObject("Svelto.Tasks.Runner");
			runnerObject.hideFlags = HideFlags.HideInHierarchy;
			UnityEngine.Object.DontDestroyOnLoad(runnerObject);

			_behaviour = runnerObject.AddComponent<RunnerBehaviour>();
			_behaviour.onUpdate = Update;
		}

		void Update()
		{
			if (_newTasks.Count > 0)
			{
				FasterList<PausableTask> queued = new FasterList<PausableTask>();
				_newTasks.DequeueAll(queued);
				for (int i = 0; i < queued.Count; i++)
					StartCoroutine(queued[i]);
			}

			if (_paused)
				return;

			PausableTask[] tasks = _tasks.ToArray();
			for (int i = 0; i < tasks.Length; i++)
			{
				PausableTask task = tasks[i];
				if (_waiting.ContainsKey(task))
					continue;

				object current = task.Current;
				if (current is YieldInstruction)
				{
					_waiting[task] = current;
					_behaviour.StartCoroutine(WaitForUnityYielding(current, task));
					continue;
				}

				if (Step(task) == false)
					_tasks.Remove(task);
			}
		}

		static bool Step(PausableTask task)
		{
			try
			{
				return task.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogException(new CoroutineException("The process encountered an error and stopped ", e));
				return false;
			}
		}

		IEnumerator WaitForUnityYielding(object current, PausableTask task)
		{
			yield return current;

			object waitedOn;
			if (_waiting.TryGetValue(task, out waitedOn) && waitedOn == current)
			{
				_waiting.Remove(task);

				if (Step(task) == false)
					_tasks.Remove(task);
			}
		}

		readonly FasterList<PausableTask> _tasks = new FasterList<PausableTask>();
		readonly ThreadSafeQueue<PausableTask> _newTasks = new ThreadSafeQueue<PausableTask>();
		readonly Dictionary<PausableTask, object> _waiting = new Dictionary<PausableTask, object>();
		RunnerBehaviour _behaviour;
		bool _paused;
		bool _stopped;
	}
}
