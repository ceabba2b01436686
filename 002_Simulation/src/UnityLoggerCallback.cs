/*
 * Forwards every Unity log message, from any thread, to the registered loggers along with a
 * thread. Messages logged off the main thread are queued on MainThreadCaller, so loggers run on
 * the main thread.
 */
using System;
using System.Threading;
using UnityEngine;

public static class UnityLoggerCallback
{
	private static System.Action< String , String , LogType , Thread > _delegate;
	private static object _registryLock = new object();

	static UnityLoggerCallback()
	{
		MainThreadCaller.Instance.PushAction( () =>
		{
			// Removing before adding keeps the handler subscribed once, even if this runs again.
			Application.logMessageReceivedThreaded -= DoLogging;
			Application.logMessageReceivedThreaded += DoLogging;
		});
	}

	public static void Reset()
	{
		lock( _registryLock )
			_delegate = null;
	}

	public static void AddLogger(System.Action<String, String, LogType, Thread> logger)
	{
		lock( _registryLock )
			_delegate += logger;
	}

	public static void RemoveLogger( System.Action< String , String , LogType , Thread > logger )
	{
		lock( _registryLock )
			_delegate -= logger;
	}


	private static void DoLogging( String log, String stackTrace, LogType type )
	{
		if( _delegate != null )
		{
			// Main-thread messages are delivered at once; others become a queued action for
			// MainThreadCaller to run.
			if( MainThreadCaller.isCurrentThreadMain )
				_delegate( log, stackTrace, type, Thread.CurrentThread);
			else
			{
				Thread thread = Thread.CurrentThread;
				MainThreadCaller.Instance.PushAction( () =>
				{
					System.Action< String , String , LogType , Thread > d = _delegate;
					if( d != null )
						d( log, stackTrace, type, thread );
				});
			}
		}
	}
}
