/*
 * Steers an agent back onto the navigation mesh. OnStart looks once for the nearest mesh point
 * within a fixed radius. OnUpdate then drives towards that point on every tick through
 * ChaseTarget.DriveAgentTowardsGoal.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

namespace Simulation.SinglePlayer.BehaviorTree
{
    public class GoBackToNavMesh : Action
    {
        public SharedAIBehaviorTreeAgentNode                   agent;
        public SharedBool                                       willingToMove;
        Vector3                                      _destinationPosition;
        /// <summary>
        /// Search radius passed to NavMesh.SamplePosition.
        /// </summary>
        float                                        _distanceToSample = 20;

        public override void OnStart()
        {
            Utility.Console.LogWarning("Shit aint on the nav mesh: " + agent.Value.aiMovementData.playerName);
            NavMeshHit hit;
            if (NavMesh.SamplePosition(agent.Value.aiMovementData.position, out hit, _distanceToSample, NavMesh.AllAreas))
            {
                _destinationPosition = hit.position;
            }
            else
            {
                // When no mesh point is in range, the agent is driven towards the spot where it
                // already stands.
                _destinationPosition = agent.Value.aiMovementData.position;
            }
        }

        public override TaskStatus OnUpdate()
        {
            ChaseTarget.DriveAgentTowardsGoal(agent.Value.aiMovementData.position, _destinationPosition, agent.Value);
            // The task never finishes by itself, so only an interrupt from the tree ends it.
            return TaskStatus.Running;
        }
    }
}
