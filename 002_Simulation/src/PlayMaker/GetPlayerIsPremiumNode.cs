/*
 * Asks whether the player has a premium account. On entry it routes a request with no parameters,
 * and when the request returns, the flag goes into playerIsPremium and the action finishes.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
    [ActionCategory((ActionCategory)15)]
    [Tooltip("OPENCRATESCREEN: stores in bool whether the player has premium account or not")]
    public class GetPlayerIsPremiumNode : PlayMakerCustomNodeBase
    {
        public FsmBool playerIsPremium;

        public GetPlayerIsPremiumNode()
			: base()
        {
        }

        public override void OnBegin()
        {
            GetPlayerIsPremiumRequest request = new GetPlayerIsPremiumRequest(this.OnRequestResultReturned);
            this.GetRequestsSetup().Route(request);
        }

        public void OnRequestResultReturned(GetPlayerIsPremiumRequestResult result)
        {
            // Reads false if the request ran without a result being assigned.
            this.playerIsPremium.Value = result.IsPremium;
            this.Finish();
        }

    }
}
