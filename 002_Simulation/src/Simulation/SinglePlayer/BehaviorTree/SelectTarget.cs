/*
 * Picks the agent's target: the visible AI agent nearest by squared distance, or else the human
 * player when that player is visible and on another team. The choice is written to the shared
 * selectedTargetInfo. When nothing qualifies, the task returns Failure and leaves the shared value
 * unchanged.
 */
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Simulation.SinglePlayer.BehaviorTree
{
    public class SelectTarget : Conditional
    {
        public SharedAITargetInfoComponent          selectedTargetInfo;
        public SharedAIBehaviorTreeAgentNode        agent;

        IPlayerTargetGameObjectComponent            _targetComponent;
        /// <summary>
        /// Reused on every update, so choosing the human player allocates nothing; only rigidBody
        /// and horizontalRadius are refreshed.
        /// </summary>
        AITargetInfo                                _humanTargetInfo;

        public override void OnAwake()
        {
            _humanTargetInfo = new AITargetInfo();
        }

        public override void OnStart()
        {
            _targetComponent = agent.Value.agentBehaviorTreeComponent.humanPlayerTargetComponent;
        }

        public override TaskStatus OnUpdate()
        {
            var result = TaskStatus.Success;
            var fasterList = agent.Value.agentBehaviorTreeComponent.visibleTargets;
            // Squared distances avoid a square root, and the strict less-than keeps the first of
            // two equally close agents.
            float distance = float.MaxValue;

            AIAgentDataComponentsNode closest = null;
            var position = agent.Value.aiMovementData.position;

            for (int i = 0; i < fasterList.Count; i++)
            {
                var target = Vector3.SqrMagnitude(position - fasterList[i].aiMovementData.position);
                if (target < distance)
                {
                    closest = fasterList[i];
                    distance = target;
                }
            }
            
            // Teams are compared only for the human player; a visible agent is always chosen first
            // whenever one exists.
            if (_targetComponent.teamId != agent.Value.aiMovementData.teamId)
            {
                if (closest != null)
                {
                    selectedTargetInfo.Value = closest.aiMovementData.targetInfo;
                }
                else if (agent.Value.agentBehaviorTreeComponent.isHumanPlayerVisible)
                {
                    _humanTargetInfo.rigidBody = _targetComponent.rigidBody;
                    _humanTargetInfo.horizontalRadius = _targetComponent.horizontalRadius;
                    selectedTargetInfo.Value = _humanTargetInfo;
                }
                else
                {
                    result = TaskStatus.Failure;
                }

            }
            else if (closest != null)
            {
                selectedTargetInfo.Value = closest.aiMovementData.targetInfo;
            }
            else
            {
                result = TaskStatus.Failure;
            }

            return result;
        }
    }
}
