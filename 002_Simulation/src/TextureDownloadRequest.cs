/*
 * Service request that delivers a texture for a URI. It serves the texture from
 * SocialCache.pendingIconCache when present and otherwise downloads it with WWW on the TaskRunner.
 * Inject must set the URI and SetAnswer the callbacks before Execute. A downloaded texture is
 * stored in the cache under its URI, so later requests skip the network. Both success and failure
 * end by setting isDone, and with no answer callback they only log.
 */
using UnityEngine;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed partial class TextureDownloadRequest : IServiceRequest<string>, IAnswerOnComplete<Texture2D>, ITask, IDataTask
{
	private IServiceAnswer<Texture2D> answer;
	private string connectionInfo;
	private bool running;

	public TextureDownloadRequest()
	{
		
	}

	public bool isDone {
		get;
		private set;
	}

	void SetDone (bool b)
	{
		isDone = b;
	}

	public bool GetRunning ()
	{
		return running;
	}

	public void SetRunning (bool value)
	{
		running = value;
	}

	public void Inject (string uri)
	{
		this.connectionInfo = uri;
	}

	public void Execute ()
	{
		// The cache is consulted only while no download is running on this instance; otherwise a
		// new download starts even if the URI is cached.
		if (!GetRunning () && SocialCache.pendingIconCache.ContainsKey (this.connectionInfo)) {

			BubbleSuccessfullyRetrievedData (SocialCache.pendingIconCache [this.connectionInfo]);

		} else {

			TaskRunner.Instance.Run (DownloadTexture (connectionInfo));
		}
	}

	public IServiceRequest SetAnswer (IServiceAnswer<Texture2D> serviceAnswer)
	{
		answer = serviceAnswer;
		return this;
	}

	void SetFailed (string messageArgs)
	{
		if (answer != null && answer.failed != null) {
			answer.failed.Invoke (new ServiceBehaviour (Localization.Get("CouldNotConnectToServer"), string.Format("Details:" + "{0} {1}", Localization.Get("KeepTryFromYourLocation"), messageArgs)));
		} else {
			Utility.Console.LogError ("Server error: " + messageArgs, true);
		}

		SetDone (true);
	}

	void BubbleSuccessfullyRetrievedData (Texture2D icon)
	{
		if (answer != null && answer.succeed != null) {
			answer.succeed.Invoke (icon);
		} else {
			Utility.Console.LogWarning ("Answer received, but no listeners to be notified");
		}

		SetDone(true);
	}

	System.Collections.IEnumerator DownloadTexture (string uri)
	{
		SetRunning (true);
		WWW www = new WWW (uri);
		// Waits until the WWW request completes, then clears the running flag before reporting the
		// result.
		yield return new WWWEnumerator (www, -1f);
		SetRunning (false);
		// A non-null error marks failure, and the texture is read only on success.
		if (www.error != null) {
			SetFailed (www.error);
		} else {
			Texture2D icon = www.texture;
			SocialCache.pendingIconCache [uri] = icon;
			BubbleSuccessfullyRetrievedData (icon);
		}
	}
}
