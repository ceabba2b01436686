using HutongGames.PlayMaker;

namespace PlayMaker.Tutorial
{
	[ActionCategory("Tutorial"), Tooltip("Force test mode to switch back into build mode")]
	public class SwitchIntoBuildModeNode : PlayMakerCustomNodeBase
	{
		public override void OnBegin()
		{
			SwitchIntoBuildModeNodeInputParameters arg = new SwitchIntoBuildModeNodeInputParameters();
			GetCommandsSetup().Dispatch(Finish, arg);
		}
	}
}
