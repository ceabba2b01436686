/*
 * Returns the clan logo answer that LoadClanLogoSpriteMapRequest cached in SocialCache, and throws
 * if nothing is cached yet. Without a succeed callback, it still marks itself done but delivers
 * nothing.
 */
using Svelto.ServiceLayer;
using Svelto.Tasks;

sealed class ObtainClanSkinTintingMapRequest : IServiceRequest, ITask, IAnswerOnComplete<ClanLogoAnswer>, ICachedLogoRequest
{
	private IServiceAnswer<ClanLogoAnswer> _answer;
	private bool _isDone;

	public bool isDone
	{
		get => _isDone;
		private set => _isDone = value;
	}

	public void Execute()
	{
		if(SocialCache.queuedCallback == null)
			throw new System.Exception($"Trying to return the clan skinning mapping before we actually have a valid one.");

		if(_answer != null && _answer.succeed != null)
		{
			_answer.succeed(SocialCache.queuedCallback);
		}

		isDone = true;
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ClanLogoAnswer> answer)
	{
		_answer = answer;

		return this;
	}
}
