/*
 * Fetches a flag and a number through operation 110, which sends no parameters. It caches them as
 * a FeatureToggle in GameStaticState.AnalyticsTracker, and later Execute calls answer straight
 * from that cache.
 */
using System;
using ExitGames.Client.Photon;
using Svelto.ServiceLayer;

internal sealed class MatchStatusRequest : ConnectionRequestBase<FeatureToggle>, IServiceRequest, IAnswerOnComplete<FeatureToggle>, AvatarServiceRequest
{
	public MatchStatusRequest() : base(ObfuscatedStrings.GetString(1517074033), ObfuscatedStrings.GetString(1517126247), 0)
	{
	}

	protected override byte GetOperationCode()
	{
		return 110;
	}

	protected override FeatureToggle ParseResponse(OperationResponse response)
	{
		bool flag = (bool)response.Parameters[130];
		int num;
		// When the flag at key 130 is true, key 129 is not read and the number is 0.
		if (flag)
		{
			num = 0;
		}
		else
		{
			num = (int)response.Parameters[129];
		}
		int num2 = num;
		GameStaticState.AnalyticsTracker = new FeatureToggle(flag, num2);
		return GameStaticState.AnalyticsTracker;
	}

	protected override OperationRequest BuildOperationRequest()
	{
		return new OperationRequest();
	}

	public override void Execute()
	{
		if (GameStaticState.AnalyticsTracker != null)
		{
			IServiceAnswer<FeatureToggle> serviceAnswer = this.GetAnswer();
			if (serviceAnswer != null)
			{
				serviceAnswer.succeed(GameStaticState.AnalyticsTracker);
				return;
			}
			// When a cached value exists but no answer is set, Execute throws instead of sending a
			// request.
			throw new Exception(ObfuscatedStrings.GetString(1517126215));
		}
		else
		{
			base.Execute();
		}
	}
}
