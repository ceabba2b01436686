/*
 * Copies Unity's current quality level index into an FSM int and finishes at once, without going
 * through the request router.
 */
using HutongGames.PlayMaker;

namespace PlayMaker
{
	[ActionCategory((ActionCategory)15)]
	[Tooltip("Gets the current quality settings")]
	public class GetGameQualitySettings : FsmStateAction
	{
		[UIHint(UIHint.Variable)]
		[Tooltip("output : Quality setting ")]
		public FsmInt qualitySetting;


		public override void Reset(){}
		
		
		public override void OnEnter()
		{
			qualitySetting.Value = UnityEngine.QualitySettings.GetQualityLevel();
			Finish();
		}
		
		
		
	}
}
