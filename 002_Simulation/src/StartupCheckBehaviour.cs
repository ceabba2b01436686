/*
 * Startup bootstrapper whose wait step yields the result of LoadClockAndSettings once. After
 * framework initialization it registers LogStartupResult as a completed listener. That handler
 * runs OnSetup and logs when the tutorial is incomplete, and only logs otherwise.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Svelto.Context;
using Svelto.IoC;

internal sealed class StartupCheckBehaviour : ConnectionBootstrapper, Svelto.Context.IWaitForFrameworkInitialization
{
	[Inject]
	internal ITutorialStatus StartupService
	{
		private get
		{
			return _startupService;
		}
		set
		{
			_startupService = value;
		}
	}

	public StartupCheckBehaviour()
	{
	}

	void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
	{
		AddCompletedListener(LogStartupResult);
	}

	protected override IEnumerator WaitOneFrame()
	{
		StartupCheckEnumerator enumerator = new StartupCheckEnumerator();
		enumerator.Owner = this;
		return enumerator;
	}

	private void LogStartupResult()
	{
		if (!StartupService.IsTutorialComplete())
		{
			StartupService.OnSetup();
			Utility.Console.Log(ObfuscatedStrings.GetString(1517137748));
		}
		else
		{
			Utility.Console.Log(ObfuscatedStrings.GetString(1517137698));
		}
	}

	private ITutorialStatus _startupService;

	private sealed class StartupCheckEnumerator : IEnumerator, IDisposable, IEnumerator<object>
	{
		object IEnumerator<object>.Current
		{
			[DebuggerHidden]
			get
			{
				return CurrentValue;
			}
		}

		object IEnumerator.Current
		{
			[DebuggerHidden]
			get
			{
				return CurrentValue;
			}
		}

		/// <summary>
		/// StateIndex starts at 0. The first call yields the result of LoadClockAndSettings and
		/// moves to 1, and the second call ends the sequence. Any other state, including -1 after
		/// Dispose, returns false at once.
		/// </summary>
		public bool MoveNext()
		{
			int state = StateIndex;
			StateIndex = -1;
			switch (state)
			{
			case 0:
				CurrentValue = Owner.StartupService.LoadClockAndSettings();
				StateIndex = 1;
				return true;
			case 1:
				StateIndex = -1;
				break;
			}
			return false;
		}

		[DebuggerHidden]
		public void Dispose()
		{
			StateIndex = -1;
		}

		[DebuggerHidden]
		public void Reset()
		{
			// Reset is not supported; each WaitOneFrame call creates a new enumerator.
			throw new NotSupportedException();
		}

		internal int StateIndex;

		internal object CurrentValue;

		internal StartupCheckBehaviour Owner;
	}
}
