/*
 * When the mode checker allows a start, requests a time through a ClockRequest and launches test
 * mode, marking the session as a first launch if at least 24 hours have passed since that time;
 * otherwise the screen opens at once.
 */
using System;
using Svelto.IoC;

internal sealed class RecentLoginCheckCommand : TestModeScreen
{
	private Svelto.ServiceLayer.IServiceRequestFactory _serviceRequestFactory;

	[Inject]
	public Svelto.ServiceLayer.IServiceRequestFactory RequestFactory
	{
		protected get { return _serviceRequestFactory; }
		set { _serviceRequestFactory = value; }
	}

	public override ScreenOpenResult Show()
	{
		if (ModeChecker.CanStart())
		{
			RequestRecentLogin();

			return ScreenOpenResult.Pending;
		}

		return ScreenOpenResult.Open;
	}

	/// <summary>
	/// On failure the command logs and shows an error, and test mode is not launched.
	/// </summary>
	void OnRequestFailed(Svelto.ServiceLayer.ServiceBehaviour behaviour)
	{
		Utility.Console.Log(ObfuscatedStrings.GetString(1517035117));

		ErrorReporter.ShowError(ObfuscatedStrings.GetString(1517035030), ObfuscatedStrings.GetString(1517036026), null, null);
	}

	protected void RequestRecentLogin()
	{
		ClockRequest request = RequestFactory.Create<ClockRequest>();

		request.SetAnswer(new Svelto.ServiceLayer.ServiceAnswer<DateTime>(delegate (DateTime lastLaunchTime)
			{
				bool firstLaunch = false;
				DateTime date = DateTime.UtcNow;
				double hours = (date - lastLaunchTime).TotalHours;
				// A time 30 hours back gives firstLaunch true; one 23.5 hours back keeps it false.
				if (hours >= 24)
					firstLaunch = true;

				GameSessionInfo sessionInfo = new GameSessionInfo(ObfuscatedStrings.GetString(1517035133), false, GameModeType.TestMode, firstLaunch);
				Container.Build<LaunchTestModeCommand>().Inject(sessionInfo).Execute();
			}, OnRequestFailed));
		request.Execute();
	}
}
