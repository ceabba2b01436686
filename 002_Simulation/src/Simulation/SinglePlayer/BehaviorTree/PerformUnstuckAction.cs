/*
 * Frees a stuck agent by pulsing its alignment rectifier while steering towards a point just past
 * the nearest navigation mesh edge. OnStart fixes that point, subscribes to the rectifier's
 * started and complete events and raises pulseAR. The callbacks move the shared unstuck state to
 * Running and then Finished, and OnUpdate succeeds once it reads Finished. OnEnd unsubscribes and
 * zeroes every input, so none carries into the next task.
 */
using System;
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;
using Action = BehaviorDesigner.Runtime.Tasks.Action;

namespace Simulation.SinglePlayer.BehaviorTree
{
    public class PerformUnstuckAction : Action
    {
        public SharedGetUnstackState          getUnstuckState;
        public SharedAIBehaviorTreeAgentNode  agent;

        Vector3                               _targetPosition;
        AIAgentDataComponentsNode             _agentData;

        public override void OnAwake()
        {
            base.OnAwake();
        }

        public override void OnStart()
        {
            _agentData = agent.Value;
            getUnstuckState.Value = GetUnstuckState.Running;
            
            DetermineUnstuckDestination();

            _agentData.aiAlignmentRectifierControlComponent.alignmentRectifierComplete.subscribers += OnARComplete;
            _agentData.aiAlignmentRectifierControlComponent.alignmentRectifierStarted.subscribers += OnARStarted;

            // OnARStarted clears this flag again, so the request lasts only until the rectifier
            // begins.
            _agentData.aiInputWrapper.pulseAR = true;

            base.OnStart();
        }
        
        public override TaskStatus OnUpdate()
        {
            var position = _agentData.aiMovementData.position;

            // Steering runs only while the vehicle is tilted less than 60 degrees from upright
            // (dot above 0.5); otherwise the inputs keep their last values.
            if (Vector3.Dot(_agentData.aiMovementData.rigidBody.transform.up, Vector3.up) > 0.5f)
            {
                var horizontalDirectionNow = _agentData.aiMovementData.rigidBody.transform.forward;
                horizontalDirectionNow.y = 0;
                horizontalDirectionNow.Normalize();

                var horizontalDirectionToTarget = _targetPosition - position;
                horizontalDirectionToTarget.y = 0;
                horizontalDirectionToTarget.Normalize();

                var rotateError = ChaseTarget.ComputeHorizontalrotationError(horizontalDirectionToTarget, horizontalDirectionNow);
                // Turns at full lock towards the target while the error is outside this dead band,
                // and sets zero inside it.
                if (Mathf.Abs(rotateError) > 0.087155744f)
                    _agentData.aiInputWrapper.horizontalAxis = Mathf.Sign(rotateError);
                else
                    _agentData.aiInputWrapper.horizontalAxis = 0;

                // This is the cosine between heading and target: above 0.5 drives forward, below
                // -0.5 reverses, and in between the previous forwardAxis stays.
                var forwardError = Vector3.Dot(horizontalDirectionToTarget, horizontalDirectionNow);

                if (Math.Abs(forwardError) > 0.5f)
                    _agentData.aiInputWrapper.forwardAxis = Mathf.Sign(forwardError);
            }
            
            if (getUnstuckState.Value == GetUnstuckState.Finished)
                return TaskStatus.Success;

            return TaskStatus.Running;
        }

        public override void OnEnd()
        {
            _agentData.aiAlignmentRectifierControlComponent.alignmentRectifierComplete.subscribers -= OnARComplete;
            _agentData.aiAlignmentRectifierControlComponent.alignmentRectifierStarted.subscribers -= OnARStarted;

            _agentData.aiInputWrapper.pulseAR = false;
            _agentData.aiInputWrapper.forwardAxis = 0.0f;
            _agentData.aiInputWrapper.horizontalAxis = 0.0f;

            base.OnEnd();
        }

        /// <summary>
        /// Pushes the nearest mesh point two more horizontal radii along the flat direction from
        /// the agent to it: an agent at (0,0,0), a mesh point at (3,0,0) and a radius of 1.5 give
        /// (6,0,0). If a mesh raycast from the agent to that target hits an edge, the hit point
        /// becomes the target. With no mesh point in range, the target is the agent's own position
        /// and false is returned.
        /// </summary>
        bool DetermineUnstuckDestination()
        {
            var currentPosition = _agentData.aiMovementData.position;
            // Searches at least 3 units even when the vehicle's radius is smaller.
            var searchRadius = Math.Max(3, _agentData.aiMovementData.horizontalRadius);
            
            NavMeshHit hit;
            if (NavMesh.SamplePosition(currentPosition, out hit, searchRadius, NavMesh.AllAreas))
            {
                var horizontalDirectionToClosestMeshPoint = hit.position - currentPosition;
                horizontalDirectionToClosestMeshPoint.y = 0;
                horizontalDirectionToClosestMeshPoint.Normalize();
                horizontalDirectionToClosestMeshPoint *= _agentData.aiMovementData.horizontalRadius * 2;

                _targetPosition = hit.position + horizontalDirectionToClosestMeshPoint;
                NavMeshHit blockPointHit;
                if (NavMesh.Raycast(currentPosition, _targetPosition, out blockPointHit,
                    NavMesh.AllAreas))
                {
                    _targetPosition = blockPointHit.position;
                }

                return true;
            }

            _targetPosition = currentPosition;
            return false;
        }

        void OnARStarted(IAIAlignmentRectifierControlComponent sender, int rectifierBaseDuration)
        {
            _agentData.aiInputWrapper.pulseAR = false;
            getUnstuckState.Value = GetUnstuckState.Running;
        }

        void OnARComplete(IAIAlignmentRectifierControlComponent sender, float elapsedTime)
        {
            getUnstuckState.Value = GetUnstuckState.Finished;
        }
    }
}
