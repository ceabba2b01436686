/*
 * Drives a wheeled machine's wheels on each frame and each physics step, using player input,
 * rigidbody mass and the current set of enabled parts. Setup gathers the wheels, hover blades and
 * aerofoils under the body, registers with the ticker and subscribes to stun events; with no wheel
 * it does nothing. Tick keeps the part lists and cached averages in step as parts are switched on
 * or off. PhysicsTick then uses those cached values to set drive and brake torque, steer angles
 * and an overspeed drag force. Stun and alignment events share one control flag that blocks input
 * and resets the acceleration ramp and steering.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Svelto.ES.Legacy;
using Svelto.Ticker;
using Svelto.Context;
using Svelto.Observer;
internal sealed class HoverVehicleController:IComponent , IPhysicallyTickable , ITickable , IAlignmentRectifierListener
{
/// <summary>
/// Tuning statics are shared by all instances; TorqueFalloffCurve shapes drive torque against speed
/// ratio and ForwardRampCurve shapes the acceleration ramp.
/// </summary>
static public InterpollationCurve TorqueFalloffCurve = InterpollationCurve.InverseSine;
public static float LowSpeedTorqueBias;
 public static float HighSpeedTorqueBias;
static public InterpollationCurve ForwardRampCurve = InterpollationCurve.FastIncrease;
 public static float SteerReductionFactor;
 public static float SteerRate;
 public static float MaxSteerAngle;
 public static float DefaultTorqueMultiplier = 1;
 /// <summary>
 /// Acceleration ramp position, kept in 0..1; it rises while the same non-zero input is held and
 /// falls while input is zero.
 /// </summary>
 private float accelerationProgress;
 private float lastForwardAxis;
 private float currentSteerAngle;
 /// <summary>
 /// Round-robin cursor for friction updates, one wheel per frame.
 /// </summary>
 private int frictionWheelIndex;
 private float lastMass;
 /// <summary>
 /// The slowest active wheel's rpm as a fraction of its mass-adjusted max rpm, refreshed each
 /// frame; it can exceed 1 when the machine is overspeeding.
 /// </summary>
 private float minimumSpeedRatio;
 private float clampedSpeedRatio;
 private float averageBrakeTorque;
 private float averageOverspeedDrag;
 private float[] wheelForwardOffsets;
 private float[] wheelNormalisedPositions;
 private float[] wheelLoadWeights;
 private int groundedWheelCount;
 private UnityEngine.Rigidbody machineBody;
 private CubeVisual machineInput;
 private System.Collections.Generic.List<CubeWheel> activeWheels = new System.Collections.Generic.List<CubeWheel>();
 private System.Collections.Generic.List<CubeHoverBlade> activeHoverBlades = new System.Collections.Generic.List<CubeHoverBlade>();
 private System.Collections.Generic.List<CubeAerofoil> activeAerofoils = new System.Collections.Generic.List<CubeAerofoil>();
 private System.Collections.Generic.List<CubeWheel> inactiveWheels = new System.Collections.Generic.List<CubeWheel>();
 private System.Collections.Generic.List<CubeHoverBlade> inactiveHoverBlades = new System.Collections.Generic.List<CubeHoverBlade>();
 private System.Collections.Generic.List<CubeAerofoil> inactiveAerofoils = new System.Collections.Generic.List<CubeAerofoil>();
 private bool steerCentred = true;
 private UnityEngine.WheelHit groundHit = new UnityEngine.WheelHit();
 /// <summary>
 /// Starts at 1, so the ramp divisor is non-zero before the first recalculation.
 /// </summary>
 private float averageAcceleration = 1;
 /// <summary>
 /// Positive while a recalculation of per-wheel mass, averages and suspension is pending; a start
 /// value of 1 puts the first recalculation about one second of frame time after Setup.
 /// </summary>
 private float recalculateTimer = 1;
 /// <summary>
 /// Seconds until the next refresh of the blade and aerofoil lists; reset to 1 after each refresh.
 /// </summary>
 private float partCheckTimer = 1;
 private bool controlEnabled = true;
 private Svelto.Ticker.ITicker activeTicker;
 public void Setup ( UnityEngine.Rigidbody body,CubeVisual input,Svelto.Ticker.ITicker ticker,ActionRegistry actions)
 {
  // With no wheels nothing is stored or registered, so the controller never ticks.
  var wheels=body.GetComponentsInChildren<CubeWheel>();
  if ( wheels.Length == 0 )
  return;

  // Body and input must be set before UpdateWheelState runs, because it reads the body's mass and
  // the forward axis.
  machineInput = input;
  machineBody = body;
  activeWheels.AddRange ( wheels );
  var hoverBlades=body.GetComponentsInChildren<CubeHoverBlade>();
  activeHoverBlades.AddRange ( hoverBlades );
  var aerofoils=body.GetComponentsInChildren<CubeAerofoil>();
  activeAerofoils.AddRange ( aerofoils );
  // With a zero delta the recalculation timer cannot reach zero here, so the averages keep their
  // defaults until the countdown ends.
  UpdateWheelState ( 0 );
  activeTicker = ticker;
  ticker.Add ( this );
  // Tries each wheel in turn and stops after the first one whose ConfigureVehicleSubsteps call
  // returns true.
  for ( int i = 0;i<activeWheels.Count;i ++ )
  {
   if ( wheels[i].ConfigureVehicleSubsteps ( 4,5,5 ) == true )
   break;

  }
  InitialiseSuspension ();
  actions.AddAction ( new ObserverAction<MachineStunnedData> ( OnMachineStunned ) );
 }
 void OnMachineStunned ( ref MachineStunnedData data )
 {
  if ( data.isStunned )
  DisableControl ( );
  else
  EnableControl ( );
 }
 public void AlignmentRectifierStarted()
 {
  DisableControl ();
 }
 /// <summary>
 /// Steering, remembered input and ramp progress are all zeroed, so when control returns the
 /// machine ramps up from the start instead of resuming where it stopped.
 /// </summary>
 void DisableControl ()
 {
  controlEnabled = false;
  currentSteerAngle = 0;
  lastForwardAxis = 0;
  accelerationProgress = 0;
 }
 public void AlignmentRectifierEnded()
 {
  EnableControl ();
 }
 void EnableControl ()
 {
  controlEnabled = true;
 }
 public void Tick ( float deltaTime )
 {
  // A destroyed Unity body compares equal to null, so the controller unregisters itself; an
  // inactive body only skips this tick.
  if ( machineBody == null )
  {
   activeTicker.Remove ( this );
   return;
  }
  if ( machineBody.gameObject.activeInHierarchy == false )
  return;

  // Order matters: wheel lists and speed ratios are refreshed before one wheel's friction is
  // recomputed from them.
  UpdateWheelState ( deltaTime );
  UpdatePartCheckTimer ( deltaTime );
  UpdateNextWheelFriction ();
  FinishTick ();
 }
 public void PhysicsTick ( float deltaTime )
 {
  if ( machineBody == null )
  {
   activeTicker.Remove ( this );
   return;
  }
  if ( machineBody.gameObject.activeInHierarchy == false )
  return;

  // Uses the values cached by the last frame Tick: speed ratios, averages and lastForwardAxis.
  ApplyTorque ( deltaTime );
  ApplySteering ( deltaTime );
  ApplyOverspeedDrag ( deltaTime );
 }
 void UpdatePartCheckTimer ( float deltaTime )
 {
  partCheckTimer -= deltaTime;
  if ( partCheckTimer <= 0 )
  {
   RefreshPartLists ();
   partCheckTimer = 1;
  }
 }
 void RefreshPartLists ()
 {
  int bladeIndex;
  int inactiveBladeIndex;
  int aerofoilIndex;
  int inactiveAerofoilIndex;
  bool changed=false;
  // Loops run from the end, so a removal at the current index never moves an entry still to be
  // visited; null entries are neither moved nor removed.
  for ( bladeIndex = activeHoverBlades.Count - 1;bladeIndex>=0;bladeIndex -- )
  {
   if ( activeHoverBlades [ bladeIndex ] != null&&activeHoverBlades[bladeIndex].gameObject.activeSelf == false )
   {
    inactiveHoverBlades.Add ( activeHoverBlades [ bladeIndex ] );
    ObjectUtilities.RemoveAtUnordered ( activeHoverBlades,bladeIndex );
    changed = true;
   }
  }
  for ( inactiveBladeIndex = inactiveHoverBlades.Count - 1;inactiveBladeIndex>=0;inactiveBladeIndex -- )
  {
   if ( inactiveHoverBlades [ inactiveBladeIndex ] != null&&inactiveHoverBlades[inactiveBladeIndex].gameObject.activeSelf == true )
   {
    activeHoverBlades.Add ( inactiveHoverBlades [ inactiveBladeIndex ] );
    ObjectUtilities.RemoveAtUnordered ( inactiveHoverBlades,inactiveBladeIndex );
    changed = true;
   }
  }
  for ( aerofoilIndex = activeAerofoils.Count - 1;aerofoilIndex>=0;aerofoilIndex -- )
  {
   if ( activeAerofoils [ aerofoilIndex ] != null&&activeAerofoils[aerofoilIndex].gameObject.activeSelf == false )
   {
    inactiveAerofoils.Add ( activeAerofoils [ aerofoilIndex ] );
    ObjectUtilities.RemoveAtUnordered ( activeAerofoils,aerofoilIndex );
    changed = true;
   }
  }
  for ( inactiveAerofoilIndex = inactiveAerofoils.Count - 1;inactiveAerofoilIndex>=0;inactiveAerofoilIndex -- )
  {
   if ( inactiveAerofoils [ inactiveAerofoilIndex ] != null&&inactiveAerofoils[inactiveAerofoilIndex].gameObject.activeSelf == true )
   {
    activeAerofoils.Add ( inactiveAerofoils [ inactiveAerofoilIndex ] );
    ObjectUtilities.RemoveAtUnordered ( inactiveAerofoils,inactiveAerofoilIndex );
    changed = true;
   }
  }
  // A change only arms the two-second recalculation when none is pending, so repeated changes do
  // not keep postponing it.
  if ( changed == true&&recalculateTimer <= 0 )
  recalculateTimer = 2;

 }
 void UpdateWheelState ( float deltaTime )
 {
  bool changed = false;
  // Mass counts as changed only when its rounded value moves: going from 100.2 to 100.4 is
  // ignored, but going from 100.4 to 100.6 (100 to 101) is not.
  if ( UnityEngine.Mathf.RoundToInt ( machineBody.mass ) != UnityEngine.Mathf.RoundToInt ( lastMass ) )
  {
   lastMass = machineBody.mass;
   changed = true;
  }
  groundedWheelCount = 0;
  for ( int i = activeWheels.Count - 1;i >= 0;i -- )
  {
   CubeWheel wheel = activeWheels [ i ];
   // Grounded wheels are counted before the active check, so a wheel deactivated this frame can
   // still be counted.
   if ( wheel != null&&wheel.GetWheelOnGround () == true )
   groundedWheelCount ++;

   if ( wheel != null&&wheel.gameObject.activeSelf == false )
   {
    inactiveWheels.Add ( wheel );
    ObjectUtilities.RemoveAtUnordered ( activeWheels,i );
    changed = true;
   }
   else if ( wheel == null )
   {
    // Destroyed wheels are dropped outright; they do not go to the inactive list and do not mark a
    // change.
    ObjectUtilities.RemoveAtUnordered ( activeWheels,i );
   }
  }
  for ( int j = inactiveWheels.Count - 1;j >= 0;j -- )
  {
   CubeWheel inactiveWheel = inactiveWheels [ j ];
   if ( inactiveWheel != null&&inactiveWheel.gameObject.activeSelf == true )
   {
    activeWheels.Add ( inactiveWheel );
    ObjectUtilities.RemoveAtUnordered ( inactiveWheels,j );
    changed = true;
   }
  }
  if ( changed == true&&recalculateTimer <= 0 )
  recalculateTimer = 2;

  if ( recalculateTimer > 0 )
  {
   recalculateTimer -= deltaTime;
   if ( recalculateTimer <= 0 )
   {
    // Per-wheel mass is set first, and the suspension update that follows uses the same lastMass
    // and wheel list.
    UpdateMassPerWheel ();
    averageBrakeTorque = GetAverageBrakeTorque ();
    averageAcceleration = GetAverageAcceleration ();
    averageOverspeedDrag = GetAverageOverspeedDrag ();
    InitialiseSuspension ();
   }
  }
  minimumSpeedRatio = GetMinimumSpeedRatio ();
  clampedSpeedRatio = UnityEngine.Mathf.Clamp01 ( minimumSpeedRatio );
  // The ramp restarts when a new non-zero input differs from last frame's, for example 0 to 1 or 1
  // to -1; releasing to 0 keeps the progress so that it can decay.
  if ( machineInput.forwardAxis != 0&&machineInput.forwardAxis != lastForwardAxis )
  {
   accelerationProgress = 0;
  }
  lastForwardAxis = machineInput.forwardAxis;
 }
 void ApplyTorque ( float deltaTime )
 {
  CubeWheel wheel;
  float brakeTorque;
  int i;
  float driveTorque;
  float rpm;
  float wheelSpeedRatio;
  float forwardSpeed;
  float accelerationFactor=GetAccelerationFactor ();
  bool reversing;
  float turnBias;
  float turnMultiplier;
  // Velocity is rotated into the body's local frame, so z is the speed along the machine's forward
  // axis.
  forwardSpeed = (Quaternion.Inverse ( machineBody.rotation ) * machineBody.velocity).z;
  // Mathf.Sign returns 1 for zero, so when there is no motion, forward input counts as not
  // reversing and backward input counts as reversing.
  reversing = ! ( UnityEngine.Mathf.Sign ( machineInput.forwardAxis ) == UnityEngine.Mathf.Sign ( forwardSpeed ) );
  for ( i = activeWheels.Count - 1;i >= 0;i -- )
  {
   wheel = activeWheels [ i ];
   rpm = wheel.rpm;
   wheelSpeedRatio = GetSpeedRatio ( wheel );
   driveTorque = 0;
   brakeTorque = 0;
   if ( controlEnabled == true )
   {
    if ( machineInput.forwardAxis != 0 )
    {
     // Brakes with the average stopping torque and resets the ramp when the input opposes both the
     // wheel's spin and the body's motion while the wheel still turns faster than 1 rpm.
     if ( UnityEngine.Mathf.Sign ( machineInput.forwardAxis ) != UnityEngine.Mathf.Sign ( rpm )&&reversing == true&&UnityEngine.Mathf.Abs ( rpm ) > 1 )
     {
      accelerationProgress = 0;
      driveTorque = 0;
      brakeTorque = averageBrakeTorque;
     }
     else
     {
      // At the wheel's rpm cap, or at its current max speed, the wheel coasts with neither drive
      // nor brake.
      if ( UnityEngine.Mathf.Abs ( rpm ) >= wheel.maxRPM||UnityEngine.Mathf.Abs ( forwardSpeed ) >= wheel.currentMaxSpeed )
      {
       driveTorque = 0;
      }
      else
      {
       // Drive scales with input, ramp factor and maxTorque, eased by speed ratio through
       // TorqueFalloffCurve.
       driveTorque = machineInput.forwardAxis * accelerationFactor * wheel.maxTorque * EasingUtility.Evaluate ( wheelSpeedRatio,1,TorqueFalloffCurve );
      }
      brakeTorque = 0;
     }
    }
    else
    {
     brakeTorque = wheel.freeWheelBrakeTorque;
    }
   }
   else
   {
    // With control disabled every wheel is braked at ten times its max torque and gets no drive.
    brakeTorque = wheel.maxTorque * 10;
   }

   // Turn bias blends the low-speed and high-speed values by speed ratio: ratio 0.25, low 0.4 and
   // high 0 give 0.3, and full right input then multiplies drive by 1.3; every wheel gets the same
   // multiplier and brake torque is left alone.
   turnBias = (1 - wheelSpeedRatio) * LowSpeedTorqueBias + wheelSpeedRatio * HighSpeedTorqueBias;
   turnMultiplier = 1 + machineInput.horizontalAxis * turnBias;
   wheel.SetTorque ( driveTorque * turnMultiplier ,brakeTorque );
   wheel.UpdateLoad ();
  }

 }
 void ApplySteering ( float deltaTime )
 {
  // The steer limit shrinks with speed because the scale equals 1 minus factor times ratio, so
  // factor 0.5, ratio 0.6 and MaxSteerAngle 30 give a limit of 21.
  float steerScale = 1 - SteerReductionFactor + SteerReductionFactor * (1 - clampedSpeedRatio) ;
  float steerLimit = MaxSteerAngle * steerScale;
  if ( machineInput.horizontalAxis != 0&&controlEnabled == true )
  {
   // Input moves the angle at SteerRate per second, clamped to the current limit.
   currentSteerAngle += machineInput.horizontalAxis * SteerRate * deltaTime;
   currentSteerAngle = UnityEngine.Mathf.Clamp ( currentSteerAngle,-steerLimit,steerLimit );
   steerCentred = false;
  }
  else if ( steerCentred == false )
  {
   // Without input, or with control disabled, the angle returns toward zero at SteerRate and snaps
   // to zero once the remaining angle is smaller than one step.
   currentSteerAngle -= UnityEngine.Mathf.Sign ( currentSteerAngle ) * SteerRate * deltaTime;
   if ( SteerRate * deltaTime > UnityEngine.Mathf.Abs ( currentSteerAngle ) )
   {
    currentSteerAngle = 0;
    steerCentred = true;
   }
  }
  for ( int i = activeWheels.Count - 1;i >= 0;i -- )
  {
   CubeWheel wheel = activeWheels [ i ];
   if ( wheel.steerable == true )
   {
    float direction;
    // Wheels with ToggleTurningInput set get the mirrored angle.
    if ( wheel.cubeInput.ToggleTurningInput == true )
    direction = - 1;
    else
    direction = 1;
    float steerDirection = direction;
    wheel.steerAngle = currentSteerAngle * steerDirection;
   }
  }
 }
 void ApplyOverspeedDrag ( float deltaTime )
 {
  // Applies only when at least one wheel is grounded and even the slowest active wheel is past its
  // max ratio.
  if ( groundedWheelCount > 0&&minimumSpeedRatio > 1 )
  {
   float overspeed = minimumSpeedRatio - 1;
   // The deceleration is clamped to what would stop the body within one step: ratio 1.2 and
   // average drag 10 give 2 m/s² against the velocity, unless speed divided by deltaTime is
   // smaller.
   float drag = - 1 * UnityEngine.Mathf.Clamp ( overspeed * averageOverspeedDrag,0,machineBody.velocity.magnitude / deltaTime );
   machineBody.AddForce ( machineBody.velocity.normalized * drag,UnityEngine.ForceMode.Acceleration );
  };

 }
 float GetMinimumSpeedRatio ()
 {
  // An empty list gives 0; a non-empty list with no wheel marked isActive leaves the minimum at
  // float.MaxValue.
  if ( activeWheels.Count == 0 )
  return 0;

  float minimum = float.MaxValue;
  for ( int i = activeWheels.Count - 1;i >= 0;i -- )
  {
   CubeWheel wheel = activeWheels [ i ];
   if ( wheel.isActive == true )
   {
    float ratio = GetSpeedRatio ( wheel );
    minimum = UnityEngine.Mathf.Min ( minimum,ratio );
   }
  }
  return minimum;
 }
 float GetSpeedRatio ( CubeWheel wheel )
 {
  // Max rpm is interpolated between maxRPMHeavy and maxRPM by load: massPerWheel 150, massMaxSpeed
  // 100 and invMassRange 0.01 give lightness 0.5, so maxRPM 1000 with heavy 600 gives 800, and 400
  // rpm gives a ratio of 0.5.
  float lightness = 1 - UnityEngine.Mathf.Clamp01 ( ( wheel.massPerWheel - wheel.massMaxSpeed ) * wheel.invMassRange );
  float maxRpm = wheel.maxRPMHeavy + lightness * (wheel.maxRPM - wheel.maxRPMHeavy);
  float ratio = UnityEngine.Mathf.Abs ( wheel.rpm ) / maxRpm;
  return ratio;
 }
 void UpdateMassPerWheel ()
 {
  // Each wheel gets its share of lastMass minus its own wheelMass, floored at zero and divided by
  // the diminishingReturns value for the wheel count.
  float massShare = lastMass / activeWheels.Count;
  for ( int i = activeWheels.Count - 1;i >= 0;i -- )
  {
   CubeWheel wheel = activeWheels [ i ];
   wheel.massPerWheel = UnityEngine.Mathf.Max ( massShare - wheel.wheelMass,0 ) / wheel.diminishingReturns.aoaq ( activeWheels.Count );
  }
 }
 /// <summary>
 /// This average and the two below return 0 for an empty wheel list instead of dividing by zero.
 /// </summary>
 float GetAverageBrakeTorque ()
 {
  float total=0;
  int count=0;
  for ( int i = activeWheels.Count - 1;i >= 0;i -- )
  {
   total += activeWheels [ i ].stoppingBrakeTorque;
   count ++;
  }
  if ( count > 0 )
  total /= count;

  return total;
 }
 float GetAverageAcceleration ()
 {
  float total = 0;
  int count = 0;
  for ( int i = activeWheels.Count - 1;i >= 0;i -- )
  {
   CubeWheel wheel = activeWheels [ i ];
   total += wheel.acceleration;
   count ++;
  }
  if ( count > 0 )
  total /= count;

  return total;
 }
 float GetAverageOverspeedDrag ()
 {
  float total = 0;
  int count = 0;
  for ( int i = activeWheels.Count - 1;i >= 0;i -- )
  {
   CubeWheel wheel = activeWheels [ i ];
   total += wheel.aveDragBeyondMaxSpeed;
   count ++;
  }
  if ( count > 0 )
  total /= count;

  return total;
 }

 float GetAccelerationFactor ()
 {
  if ( machineInput.forwardAxis == 0 )
  {
   // Uses UnityEngine.Time.deltaTime rather than the step passed to PhysicsTick; with
   // averageAcceleration 2 and a 0.02 step, progress moves by 0.01 per call.
   accelerationProgress = UnityEngine.Mathf.Clamp01 ( accelerationProgress - UnityEngine.Time.deltaTime / averageAcceleration );
  }
  else if ( lastForwardAxis == machineInput.forwardAxis )
  {
   // Progress rises only while the input equals the lastForwardAxis recorded by the frame tick;
   // any other non-zero input leaves it unchanged.
   accelerationProgress = UnityEngine.Mathf.Clamp01 ( accelerationProgress + UnityEngine.Time.deltaTime / averageAcceleration );
  }
  return EasingUtility.Evaluate ( accelerationProgress,1,ForwardRampCurve );
 }
 void UpdateNextWheelFriction ()
 {
  if ( activeWheels.Count == 0 )
  return;

  // The cursor advances before use and wraps, so with 4 wheels each wheel's friction is refreshed
  // every fourth frame, starting at index 1.
  frictionWheelIndex ++;
  if ( frictionWheelIndex >= activeWheels.Count )
  frictionWheelIndex = 0;

  UpdateWheelFriction ( activeWheels [ frictionWheelIndex ] );
 }
 void UpdateWheelFriction ( CubeWheel wheel )
 {
  WheelFriction friction = wheel.friction;
  // Friction is left unchanged for wheels without a ground hit or without a collider.
  if ( wheel.GetGroundHit ( ref groundHit ) == true&&groundHit.collider != null )
  {
   // Surfaces without a physics material use 0.5 as their dynamic friction.
   float surfaceFriction = 0.5f;
   if ( groundHit.collider.sharedMaterial != null )
   {
    surfaceFriction = groundHit.collider.sharedMaterial.dynamicFriction;
   }
   float speedRatio = GetSpeedRatio ( wheel );
   var forwardCurve=friction.arux ( surfaceFriction,speedRatio );
   var sidewaysCurve=friction.aruy ( surfaceFriction,speedRatio );
   wheel.SetFrictionCurves ( forwardCurve,sidewaysCurve );
  }
 }
 void InitialiseSuspension ()
 {
  // The per-wheel arrays are allocated on the first call only, sized to the wheel count at that
  // moment.
  if ( wheelForwardOffsets == null )
  {
   wheelForwardOffsets = new float[activeWheels.Count];
   wheelNormalisedPositions = new float[activeWheels.Count];
   wheelLoadWeights = new float[activeWheels.Count];
  };

  UpdateSuspension ();
 }
 void UpdateSuspension ()
 {
  if ( activeWheels.Count == 0 )
  return;

  Vector3 centreOfMass = machineBody.worldCenterOfMass;
  int i;
  float rearRatio;
  float totalWeight;
  float maxOffset=float.MinValue;
  float minOffset=float.MaxValue;
  Vector3 forward = machineBody.transform.forward;
  for ( i = 0;i < activeWheels.Count;i ++ )
  {
   // Each wheel's position along the body's forward axis, measured from the centre of mass and
   // rounded to 0.1.
   wheelForwardOffsets [ i ] = (float)System.Math.Round ( UnityEngine.Vector3.Dot ( activeWheels [ i ].T.position - centreOfMass,forward ),1 );
   if ( wheelForwardOffsets [ i ] > maxOffset )
   maxOffset = wheelForwardOffsets [ i ];

   if ( wheelForwardOffsets [ i ] < minOffset )
   minOffset = wheelForwardOffsets [ i ];

  }
  float range=maxOffset-minOffset;
  // If all wheels lie within 0.1 of each other along the axis, a range of 1 is used so the code
  // never divides by a near-zero span.
  if ( range < 0.1f )
  range = 1;

  // For wheels at -1 and +1, the front and rear ratios are both 0.5, so the spread is 0 and every
  // wheel weighs 0.5 before correction.
  float frontRatio=UnityEngine.Mathf.Abs ( maxOffset ) / range;
  rearRatio = UnityEngine.Mathf.Abs ( minOffset ) / range;
  float lowerRatio = UnityEngine.Mathf.Min ( frontRatio,rearRatio );
  float upperRatio = UnityEngine.Mathf.Max ( frontRatio,rearRatio );
  float ratioSpread = upperRatio - lowerRatio;
  int middleCount = 0;
  float rearCorrection = 0;
  for ( i = 0;i < activeWheels.Count;i ++ )
  {
   float offsetFromRear = wheelForwardOffsets [ i ] - minOffset;
   wheelNormalisedPositions [ i ] = offsetFromRear / range;
   float wheelShare = 1 - (rearRatio + wheelNormalisedPositions [ i ] * ratioSpread );
   // Wheels strictly between the ends (normalised 0.05 to 0.95) lower rearRatio, which raises
   // every weight: wheels at -1, 0 and +1 put the middle wheel at 0.5 with share 0.5, giving
   // correction 0.125 and rearRatio 0.375, so each weight is 0.625 and each share is one third.
   if ( wheelNormalisedPositions [ i ] > 0.05f&&wheelNormalisedPositions [ i ] < 0.95f )
   {
    middleCount ++;
    rearCorrection += 0.5f * wheelShare * wheelNormalisedPositions [ i ];
   }
  }
  if ( middleCount > 0 )
  {
   rearCorrection /= middleCount;
   rearRatio -= rearCorrection;
  }
  totalWeight = 0;
  for ( i = 0;i < activeWheels.Count;i ++ )
  {
   wheelLoadWeights [ i ] = UnityEngine.Mathf.Clamp01 ( 1 - (rearRatio + wheelNormalisedPositions [ i ] * ratioSpread ) );
   totalWeight += wheelLoadWeights [ i ];
  }
  // A near-zero total falls back to equal weights of 1, so totalWeight equals the wheel count.
  if ( totalWeight < 0.1f )
  {
   for ( i = 0;i < activeWheels.Count;i ++ )
   {
    wheelLoadWeights [ i ] = 1;
    totalWeight ++;
   }
  }
  int partCount=activeWheels.Count+activeHoverBlades.Count+activeAerofoils.Count;
  // Wheels carry mass in proportion to their count among all active parts: mass 1200 with 4 wheels
  // and 2 blades gives 800, which is then capped at maxMassPerWheeel times the wheel count.
  float wheelMass = lastMass * ((float)activeWheels.Count / partCount);
  for ( i = 0;i < activeWheels.Count;i ++ )
  {
   CubeWheel wheel = activeWheels [ i ];
   float supportedMass = wheelMass;
   if ( supportedMass > wheel.maxMassPerWheeel * activeWheels.Count )
   supportedMass = wheel.maxMassPerWheeel * activeWheels.Count;

   // Spring stiffness is the supported mass times springPerMass times this wheel's share of the
   // load weights.
   float loadShare = wheelLoadWeights [ i ] / totalWeight;
   float spring = supportedMass * wheel.springPerMass * loadShare;
   // A negative result is clamped to zero and reported through Utility.Console.LogException.
   if ( spring < 0 )
   {
    spring = 0;
    Utility.Console.LogException ( new System.Exception ( ObfuscatedStrings.GetString ( 1517157780 ) ) );
   }
   wheel.suspensionSpring = spring;
  }
 }
 void FinishTick ()
 {
 }
}
