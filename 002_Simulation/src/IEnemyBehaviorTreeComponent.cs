/*
 * Data one AI agent uses with a Behavior Designer tree. It holds lists of friendly and hostile
 * agents, a visibility state list for foes, a list of visible targets, a settable human player
 * target with its visibility flag, and a settable int counter named nextAgentToUpdateVisibility.
 */
using BehaviorDesigner.Runtime;
using Simulation.SinglePlayer;
using Svelto.DataStructures;

public interface IEnemyBehaviorTreeComponent
{
	FasterList<AIAgentDataComponentsNode> aiFriends { get; }

	FasterList<AIAgentDataComponentsNode> aiFoes { get; }

	BehaviorTree aiAgentBehaviorTree { get; }

	IPlayerTargetGameObjectComponent humanPlayerTargetComponent { get; set; }

	FasterList<Simulation.SinglePlayer.Visibility.BotVisibilityInfo> aiFoesVisibilityStates { get; }

	FasterList<AIAgentDataComponentsNode> visibleTargets { get; }

	bool isHumanPlayerVisible { get; set; }

	int nextAgentToUpdateVisibility { get; set; }
}
