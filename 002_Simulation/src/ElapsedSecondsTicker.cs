/*
 * Reports whole elapsed seconds to registered listeners from a coroutine that StartTicking
 * launches. TickSeconds measures wall-clock UTC time from its own start and fires onSecond
 * whenever the floored value changes. It caches that value in lastSecond for GetLastSecond.
 * StopTicking, which also runs on framework destruction, halts the routine and sends a final 0 to
 * listeners.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;
using Svelto.Tasks;
using UnityEngine;

internal sealed class ElapsedSecondsTicker : IWaitForFrameworkDestruction
{
	private int lastSecond;

	private ITaskRoutine taskRoutine;

	/// <summary>
	/// Starts as an empty delegate, so invoking it needs no null check even after listeners are
	/// removed.
	/// </summary>
	private Action<int> onSecond = delegate
	{
	};

	private IServiceRequestFactory requestFactory;

	[Inject]
	public IServiceRequestFactory RequestFactory
	{
		private get
		{
			return requestFactory;
		}
		set
		{
			requestFactory = value;
		}
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void AddSecondListener(Action<int> listener)
	{
		onSecond = (Action<int>)Delegate.Combine(onSecond, listener);
	}

	[MethodImpl(MethodImplOptions.Synchronized)]
	public void RemoveSecondListener(Action<int> listener)
	{
		onSecond = (Action<int>)Delegate.Remove(onSecond, listener);
	}

	public void StartTicking()
	{
		// Restarting stops the previous routine first, so only one ticker counts at a time, and
		// the new one counts again from zero.
		if (taskRoutine != null)
		{
			taskRoutine.Stop();
		}
		taskRoutine = TaskRunner.Instance.AllocateNewTaskRoutine().SetEnumeratorProvider(TickSeconds);
		taskRoutine.Start();
	}

	public int GetLastSecond()
	{
		return lastSecond;
	}

	public void StopTicking()
	{
		if (taskRoutine != null)
		{
			taskRoutine.Stop();
			taskRoutine = null;
			onSecond(0);
		}
	}

	void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
	{
		StopTicking();
	}

	private IEnumerator TickSeconds()
	{
		DateTime startTime = DateTime.UtcNow;
		bool firstTick = true;
		while (true)
		{
			float elapsed = (float)(DateTime.UtcNow - startTime).TotalSeconds;
			int seconds = Mathf.FloorToInt(elapsed);
			// firstTick forces a report of 0 at start even when lastSecond still holds 0 from an
			// earlier run. After that, e.g. 2.7 s elapsed floors to 2 and fires only once.
			if (seconds != lastSecond || firstTick)
			{
				onSecond(seconds);
				lastSecond = seconds;
				firstTick = false;
			}
			yield return null;
		}
	}
}
