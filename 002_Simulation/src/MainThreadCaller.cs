using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public sealed class MainThreadCaller : MonoBehaviour
{
	private static MainThreadCaller _instance;
	private static int _mainThreadId = -1;
	private static readonly object _instanceLock = new object();

	private readonly Queue<Action> _actions = new Queue<Action>();
	private readonly List<Action> _running = new List<Action>();

	public static MainThreadCaller Instance
	{
		get
		{
			lock( _instanceLock )
			{
				if( _instance == null )
				{
					if( _mainThreadId < 0 )
						_mainThreadId = Thread.CurrentThread.ManagedThreadId;

					GameObject go = new GameObject( typeof( MainThreadCaller ).Name );
					DontDestroyOnLoad( go );
					_instance = go.AddComponent<MainThreadCaller>();
				}
				return _instance;
			}
		}
	}

	public static bool isCurrentThreadMain
	{
		get { return _mainThreadId < 0 || Thread.CurrentThread.ManagedThreadId == _mainThreadId; }
	}

	public void PushAction( Action action )
	{
		if( action == null )
			return;

		lock( _actions )
			_actions.Enqueue( action );
	}

	void Awake()
	{
		_mainThreadId = Thread.CurrentThread.ManagedThreadId;
	}

	void Update()
	{
		lock( _actions )
		{
			while( _actions.Count > 0 )
				_running.Add( _actions.Dequeue() );
		}

		for( int i = 0; i < _running.Count; i++ )
			_running[i]();

		_running.Clear();
	}
}
