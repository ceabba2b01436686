/*
 * Starts the anti-cheat runtime when this component loads and lets callers wait until it is ready.
 * Awake makes a token for this launch. Start initializes the runtime with three callbacks and then
 * hands it that token. The callbacks record the load result and the connection state in static
 * fields. WaitForReady polls those fields once per second on the task runner, then calls either
 * onError or onReadyCallback. OnApplicationQuit releases the runtime.
 */
using System;
using System.Collections;
using System.Text;
using UnityEngine;
using Svelto.Tasks;
using EasyAntiCheat.Client;

internal class EasyAntiCheatClient : MonoBehaviour
{
	/// <summary>
	/// Limit on seconds spent waiting for a connection after a successful load; reaching it reports
	/// an error but still lets readiness proceed.
	/// </summary>
	private const int TIMEOUT_IN_SECONDS = 10;
	private static byte[] _usertoken;
	private static string _finalMessage;
	private static LoadResult _loadResultCode;
	private static string _loadResultMessage;
	/// <summary>
	/// These two flags are set only by the callbacks and never reset, so a later WaitForReady call
	/// sees them at once.
	/// </summary>
	private static bool _loadFinished;
	private static bool _clientConnected;
	/// <summary>
	/// One shared one-second wait, reused by every polling loop.
	/// </summary>
	private static WaitForSecondsEnumerator _waitForOneSecond = new WaitForSecondsEnumerator(1f);

	public EasyAntiCheatClient() {
	}

	public static byte[] GetUserToken() {
		return _usertoken;
	}

	/// <summary>
	/// When the runtime is inactive, onError runs synchronously here; otherwise the wait runs later
	/// on the task runner.
	/// </summary>
	public static void WaitForReady(Action onReadyCallback, Action<string> onError) {
		if (!Runtime.IsActive())
		{
			onError("EasyAntiCheat is not initialized");
		}
		else
		{
			TaskRunner.Instance.Run(WaitForEACLogin(onReadyCallback, onError));
		}
	}

	/// <summary>
	/// A failed load ends in onError and never calls onReadyCallback. Example with no connection:
	/// elapsedSeconds counts 1 to 10, the loop stops at 10, the error is reported, and
	/// onReadyCallback still runs.
	/// </summary>
	private static IEnumerator WaitForEACLogin(Action onReadyCallback, Action<string> onError) {
		while (!_loadFinished)
		{
			yield return _waitForOneSecond;
		}
		if (_loadResultCode != LoadResult.Success)
		{
			onError(_loadResultMessage);
			yield break;
		}
		int elapsedSeconds = 0;
		while (!_clientConnected && elapsedSeconds < TIMEOUT_IN_SECONDS)
		{
			elapsedSeconds++;
			yield return _waitForOneSecond;
		}
		if (!_clientConnected)
		{
			ErrorReporter.Report(ObfuscatedStrings.GetString(1517080410), ObfuscatedStrings.GetString(1517080395), null, null);
		}
		Utility.Console.Log(ObfuscatedStrings.GetString(1517080362));
		onReadyCallback();
	}

	private static void OnLoadProgress(object sender, LoadProgressEventArgs args) {}

	private static void OnLoadCompleted(object sender, LoadCompletedEventArgs args) {
		if (args.Status != LoadResult.Success)
		{
			Utility.Console.Log(string.Format("EAC initialization failed with reason: {0}", args.Message));
		}
		else
		{
			Utility.Console.Log("EAC initialization successful! " + args.Message);
		}
		// _loadFinished is set last, after the code and the message, so the polling loop can read
		// both as soon as it sees the flag.
		_loadResultCode = args.Status;
		_loadResultMessage = args.Message;
		_loadFinished = true;
	}

	private static void OnStateChanged(object sender, StateChangedEventArgs args) {
		Utility.Console.Log(string.Format("{0}", args.Message));
		// Cleared on every event so that only a fatal error in this call produces an exception.
		_finalMessage = null;
		switch(args.Type)
		{
			case StateChangeType.FatalError:
			{
				_finalMessage = string.Format("A fatal error occured: {0} - {1}.", args.Type, args.Message);
				break;
			}
			case StateChangeType.ConnectionChanged:
			{
				// Only Connected sets the flag; NotAvailable and Resolving just log a warning, and
				// other statuses are ignored.
				switch(Runtime.Connection.Status)
				{
					case ConnectionStatus.NotAvailable:
					case ConnectionStatus.Resolving:
					{
						Utility.Console.LogWarning(string.Format("Connecting to INTEGRITY_SERVICE failed: {0}.\nWill shutdown game", Runtime.Connection.StatusMessage));
						break;
					}
					case ConnectionStatus.Connected:
					{
						_clientConnected = true;
						break;
					}
				}
				break;
			}
			default:
			{
				Utility.Console.LogWarning(string.Format("StateChangeType: {0} with message: {1}", args.Type, args.Message));
				break;
			}
		}
		if (_finalMessage != null)
		{
			Utility.Console.LogException(new CodeErrorException(_finalMessage));
		}
	}

	private void Awake() {
		// A fresh GUID string as ASCII bytes, made in Awake so it exists before Start gives it to
		// the runtime; GetUserToken returns null before then.
		_usertoken = Encoding.ASCII.GetBytes(Guid.NewGuid().ToString());
	}

	private void Start() {
		Runtime.Initialize(OnLoadCompleted, OnLoadProgress, OnStateChanged);
		Runtime.UserToken = _usertoken;
		// Keeps this component across scene loads, so OnApplicationQuit still runs to release the
		// runtime.
		UnityEngine.Object.DontDestroyOnLoad(this);
	}

	private void OnApplicationQuit() {
		Runtime.Release();
	}
}
