/*
 * Builds a PlayerDataResult from values already held in SessionCache and reports it through the
 * succeed callback set by SetAnswer. No network call is made.
 */
using Svelto.ServiceLayer;

internal sealed class GameModeRequest : IServiceRequest, IAnswerOnComplete<PlayerDataResult>, IAnswerableRequest
{
	private IServiceAnswer<PlayerDataResult> answer;

	public void Execute()
	{
		string sessionKey = SessionCache.sessionKey;
		// roomSlot and gameMode are nullable, and .Value throws InvalidOperationException if
		// either is unset.
		int roomSlot = SessionCache.roomSlot.Value;
		string region = SessionCache.region;
		GameModeType? gameMode = SessionCache.gameMode;
		PlayerDataResult result = new PlayerDataResult(sessionKey, roomSlot, region, gameMode.Value, SessionCache.lastSync, SessionCache.NetworkSettings);
		if (answer != null && answer.succeed != null)
		{
			answer.succeed(result);
		}
	}

	public IServiceRequest SetAnswer(IServiceAnswer<PlayerDataResult> serviceAnswer)
	{
		answer = serviceAnswer;
		return this;
	}
}
