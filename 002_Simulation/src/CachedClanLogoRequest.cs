/*
 * Answers a clan logo request synchronously from the value held in SocialCache.activeCallback.
 * Execute throws when no value is cached, passes the value to the answer's succeed callback if one
 * was set, then reports done.
 */
using System;
using Svelto.ServiceLayer;
using Svelto.Tasks;

internal sealed class CachedClanLogoRequest : IServiceRequest, IAbstractTask, ITask, IAnswerOnComplete<ClanLogoAnswer>, ProfileRequest
{
	private IServiceAnswer<ClanLogoAnswer> answer;

	private bool done;

	public CachedClanLogoRequest()
	{
	}

	public bool isDone
	{
		get
		{
			return this.done;
		}
	}

	private void SetDone(bool a)
	{
		this.done = a;
	}

	public void Execute()
	{
		if (SocialCache.activeCallback == null)
		{
			throw new Exception(ObfuscatedStrings.GetString(1517147447));
		}
		if (this.answer != null && this.answer.succeed != null)
		{
			this.answer.succeed.Invoke(SocialCache.activeCallback);
		}
		this.SetDone(true);
	}

	public IServiceRequest SetAnswer(IServiceAnswer<ClanLogoAnswer> a)
	{
		this.answer = a;
		return this;
	}
}
