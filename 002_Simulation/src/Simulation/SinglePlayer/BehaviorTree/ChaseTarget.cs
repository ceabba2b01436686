/*
 * A behaviour-tree action that steers an AI vehicle towards its selected target on every tick by
 * writing forward and turn values to the agent's input wrapper. It aims at a point short of the
 * target by a standoff distance. It drives in a forward-only mode or, for a railgun, in a mode
 * that can reverse and stop. The task stays Running until something outside ends it, and OnEnd
 * zeroes every input. The static turning and sliding helpers are public or internal so other code
 * can reuse them.
 */
using BehaviorDesigner.Runtime;
using BehaviorDesigner.Runtime.Tasks;
using UnityEngine;

namespace Simulation.SinglePlayer.BehaviorTree
{
    public class ChaseTarget : Action
    {
        /// <summary>
        /// Sine and cosine of small angles, used as turn deadbands and sliding thresholds;
        /// SIN_5_DEG gives a dead zone of about plus or minus five degrees.
        /// </summary>
        public const float         SIN_5_DEG    = 0.087155744f;
        public const float         COS_5_DEG    = 0.9961947f;
        public const float         COS_45_DEG   = 0.70710677f;
        public const float         COS_30_DEG   = 0.86602540378f;

        public SharedAITargetInfoComponent selectedTargetInfo;
        public SharedAIBehaviorTreeAgentNode    agent;
        public SharedFloat         movementCommandValue;
        public SharedVector3       currentSteeringGoal;
        public SharedBool          willingToMove;

        AITargetInfo                                  _target;
        /// <summary>
        /// Cached once in OnStart, so the agent shared variable must hold its node before the task
        /// starts.
        /// </summary>
        AIAgentDataComponentsNode                     _component;

        public override void OnStart()
        {
            _component = agent.Value;
        }

        public override TaskStatus OnUpdate()
        {            
            // Re-read every tick so a newly selected target takes effect at once; it must be
            // non-null and have a rigidbody.
            _target           = selectedTargetInfo.Value;
            willingToMove.Value = true;

            Vector3 targetPos = _target.rigidBody.worldCenterOfMass;
            Vector3 moverPos  = _component.aiMovementData.position;
            Vector3 delta     = targetPos - moverPos;
            
            // The standoff is three times the sum of both radii, e.g. radii 2 and 1 give 9 units;
            // a railgun replaces it with a fixed 45.
            float distOffset = _component.aiMovementData.horizontalRadius * 3f + _target.horizontalRadius * 3f;
            
            if (_component.aiEquippedWeaponComponent.itemCategory == ItemCategory.RailGun)
            {
                distOffset = 45;
            }
            
            // The aim point lies on the line from the target back towards the mover, distOffset
            // short of the target; if both positions coincide, normalized yields zero and the aim
            // point is the target itself.
            Vector3 offsetedPos = targetPos - delta.normalized * distOffset;
            
            // The shared steering goal is the target itself, not the offset aim point used for
            // driving.
            currentSteeringGoal.Value = targetPos;
            
            if (_component.aiEquippedWeaponComponent.itemCategory == ItemCategory.RailGun)
            {
                ComputeHorizontalMovement(moverPos, offsetedPos);
            }
            else
            {
                ComputeMovement(moverPos, offsetedPos);  
            }
           
            // Set to full on every tick, whichever mode was chosen, and cleared only in OnEnd.
            movementCommandValue.Value = 1f;
                       
            return TaskStatus.Running;
        }

        /// <summary>
        /// Railgun mode: it drives forward or in reverse towards the aim point and holds position
        /// once close, instead of always pushing forward.
        /// </summary>
        void ComputeHorizontalMovement(Vector3 position, Vector3 destination)
        {
            Vector3 delta = destination - position;

            // Compares the squared distance with twice the radius, e.g. radius 2 gives a threshold
            // of 4, so it stops within 2 units.
            willingToMove.Value = delta.sqrMagnitude > _component.aiMovementData.horizontalRadius * 2f;
            
            Vector3 moveDelta    = delta;
            moveDelta.y = 0f;
            moveDelta.Normalize();
            
            
            Vector3 forward      = _component.aiMovementData.rigidBody.transform.forward;
            // The y of forward cross direction is positive when the destination lies to the right
            // in Unity's left-handed frame.
            float cross = Vector3.Cross(forward, moveDelta).y;
            float dot   = Vector3.Dot(moveDelta, forward);

            if (willingToMove.Value)
            {
                // Reverses when the aim point is behind (dot below zero), so the vehicle backs off
                // when it is closer than the standoff; Mathf.Sign(0) returns 1.
                _component.aiInputWrapper.forwardAxis = Mathf.Sign(dot);
            }
            else
            {
                _component.aiInputWrapper.forwardAxis = 0;
            }
            
            if (cross  > SIN_5_DEG)
            {
                _component.aiInputWrapper.horizontalAxis = 1f; //right;
            }
            else if (cross < -SIN_5_DEG)
            {
                _component.aiInputWrapper.horizontalAxis = -1f;
            }
            else
            {
                _component.aiInputWrapper.horizontalAxis = 0f;
            }
        }

        /// <summary>
        /// Forward-only mode: it turns towards the aim point and keeps throttling forward unless
        /// the vehicle is sliding, even after it reaches the standoff point.
        /// </summary>
        void ComputeMovement(Vector3 position, Vector3 destination)
        {
            willingToMove.Value = true;

            Vector3 moveDelta    = destination - position;
            moveDelta.y = 0f;
            moveDelta.Normalize();

            Vector3 forward  = _component.aiMovementData.rigidBody.transform.forward;
            float   rotationError = ComputeHorizontalrotationError(moveDelta, forward);

            if (rotationError > SIN_5_DEG)
            {
                _component.aiInputWrapper.horizontalAxis = 1f;
            }
            else if (rotationError < -SIN_5_DEG)
            {
                _component.aiInputWrapper.horizontalAxis = -1f;
            }
            else
            {
                _component.aiInputWrapper.horizontalAxis = 0f;
            }
            
            // Cutting the throttle while sliding lets the vehicle regain grip before it
            // accelerates again.
            if (IsSliding(_component.aiMovementData.rigidBody))
            {
                willingToMove.Value                   = false;
                _component.aiInputWrapper.forwardAxis = 0f;
            }
            else
            {
                _component.aiInputWrapper.forwardAxis = 1f;
            }
        }

        /// <summary>
        /// The same steering as ComputeMovement for any agent and destination, but it leaves the
        /// willingToMove flag untouched.
        /// </summary>
        internal static void DriveAgentTowardsGoal(Vector3 position, Vector3 destination, AIAgentDataComponentsNode component)
        {
            Vector3 moveDelta = destination - position;
            moveDelta.y = 0f;
            moveDelta.Normalize();

            Vector3 forward       = component.aiMovementData.rigidBody.transform.forward;
            float   rotationError = ComputeHorizontalrotationError(moveDelta, forward);

            if (rotationError > SIN_5_DEG)
            {
                component.aiInputWrapper.horizontalAxis = 1f;
            }
            else if (rotationError < -SIN_5_DEG)
            {
                component.aiInputWrapper.horizontalAxis = -1f;
            }
            else
            {
                component.aiInputWrapper.horizontalAxis = 0f;
            }

            if (IsSliding(component.aiMovementData.rigidBody))
            {
                component.aiInputWrapper.forwardAxis = 0f;
            }
            else
            {
                component.aiInputWrapper.forwardAxis = 1f;
            }
        }
        
        /// <summary>
        /// A vehicle counts as sliding only when its horizontal speed exceeds 0.25 and that
        /// velocity is more than 30 degrees off the heading. Driving forwards and backwards both
        /// count as aligned because the dot product is taken as an absolute value. For example, a
        /// velocity 45 degrees off gives about 0.707, which is below 0.866, so the vehicle is
        /// sliding.
        /// </summary>
        public static bool IsSliding(Rigidbody rb)
        {
            Vector3 velocity  = rb.velocity;
            velocity.y      = 0f;
            float speed       = velocity.magnitude;
            Vector3 forwardDirection = rb.transform.forward;
            forwardDirection.y = 0f;
            forwardDirection.Normalize();
            
            bool    isSliding = false;

            if (speed > 0.25f)
            {
                // Dividing by speed normalizes the velocity so the dot product becomes a cosine;
                // the speed check above keeps the divisor away from zero.
                velocity /= speed;
                
                if (Mathf.Abs(Vector3.Dot(forwardDirection, velocity)) < COS_30_DEG)
                {
                    isSliding = true;
                }
            }

            return isSliding;
        }

        /// <summary>
        /// Returns the sideways error between heading and move direction. It is the raw cross value
        /// while the goal is in front, and a saturated plus or minus 1 once the goal is behind, so
        /// the vehicle makes a full turn instead of a weak one. A goal directly behind gives a
        /// cross of 0, and Mathf.Sign(0) makes that a turn right.
        /// </summary>
        public static float ComputeHorizontalrotationError(Vector3 moveDelta, Vector3 forward)
        {
            float cross        = Vector3.Cross(forward, moveDelta).y;
            float dot          = Vector3.Dot(forward, moveDelta);
            float rotationError = cross;
            if (dot < 0)
                rotationError = Mathf.Sign(cross) * 1.0f;
            return rotationError;
        }
        
        /// <summary>
        /// Clears all inputs and the movement command so the vehicle does not keep driving after
        /// the task stops.
        /// </summary>
        public override void OnEnd()
        {
            _component.aiInputWrapper.horizontalAxis = 0f;
            _component.aiInputWrapper.forwardAxis    = 0f;
            movementCommandValue.Value                 = 0f;
        }
    }
}
