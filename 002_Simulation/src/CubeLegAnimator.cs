/*
 * Animates the feet of a set of legs and keeps their step sounds in step. Each Update first
 * advances a shared step clock that lets two step groups move in turn. For every leg with a
 * transform it then runs visibility, step start, step motion and retraction, in that order, and
 * finally hands the whole list to the audio controller. Per-leg state lives on each leg's
 * legGraphics and carries over between frames.
 */
using System.Collections.Generic;
using Simulation;
using UnityEngine;

internal sealed class CubeLegAnimator
{
    private CubeLegAudioController _audio;
    private float _stepTimer;
    private int _stepGroup;
    private float _maxStepInterval = 0.4f;
    private float _stepInterval = 0.4f;
    private List<CubeLeg> _legs = new List<CubeLeg>();

    public CubeLegAnimator(GameObject owner)
    {
        _audio = new CubeLegAudioController(owner);
    }

    public void AddLeg(CubeLeg leg)
    {
        _legs.Add(leg);
    }

    public void RemoveLeg(CubeLeg leg)
    {
        _legs.Remove(leg);
        if (_legs.Count == 0)
            _audio.UpdateLegs(_legs);
    }

    public void Update(float deltaTime)
    {
        UpdateStepTimer(deltaTime);

        for (int i = 0; i < _legs.Count; i++)
        {
            CubeLeg leg = _legs[i];
            // Legs without a transform are not animated, but they still count toward the step
            // interval and group permissions, and they still reach the audio controller.
            if (leg.T == null)
                continue;

            AnimateLeg(leg, deltaTime);
        }

        _audio.UpdateLegs(_legs);
    }

    private void UpdateStepTimer(float deltaTime)
    {
        UpdateStepInterval();

        _stepTimer += deltaTime;
        if (_stepTimer >= _stepInterval)
        {
            _stepTimer = 0f;

            // Alternates the group between 0 and 1. Legs in the new group may step. Legs in the
            // other group lose permission unless they are mid-step, and UpdateStep ignores
            // canStep, so a running step finishes.
            if (++_stepGroup > 1)
                _stepGroup = 0;

            for (int i = 0; i < _legs.Count; i++)
            {
                CubeLeg leg = _legs[i];
                if (leg.legGraphics.stepGroup == _stepGroup)
                    leg.legGraphics.canStep = true;
                else if (!leg.legGraphics.isStepping)
                    leg.legGraphics.canStep = false;
            }
        }
    }

    private void UpdateStepInterval()
    {
        float maxSpeed = 0f;
        float minDiameter = float.MaxValue;

        for (int i = 0; i < _legs.Count; i++)
        {
            CubeLeg leg = _legs[i];
            maxSpeed = Mathf.Max(maxSpeed, Mathf.Max(leg.legData.speed, leg.movement.GetSpeed()));
            minDiameter = Mathf.Min(minDiameter, leg.validLegRadius * 2f);
        }

        // The interval is the time the fastest leg needs to cross the smallest leg diameter,
        // capped at 0.4 s. Example: radius 0.25 gives diameter 0.5, and at speed 2.5 that takes
        // 0.2 s. A top speed of zero gives infinity, so the cap applies.
        _stepInterval = Mathf.Min(minDiameter / maxSpeed, _maxStepInterval);
    }

    private void AnimateLeg(CubeLeg leg, float deltaTime)
    {
        UpdateVisibility(leg);
        // Retraction runs last. On the frame a leg leaves the ground, it therefore replaces any
        // step that was just started or advanced.
        TryStartStep(leg);
        UpdateStep(leg, deltaTime);
        UpdateRetraction(leg, deltaTime);
    }

    private void UpdateVisibility(CubeLeg leg)
    {
        if (leg.wasHidden != leg.isHidden)
        {
            leg.wasHidden = leg.isHidden;
            leg.ik.enabled = !leg.isHidden;
        }
    }

    private void TryStartStep(CubeLeg leg)
    {
        if (!leg.isHidden && leg.legGraphics.canStep && !leg.legGraphics.isRetracted)
        {
            if (NeedsStep(leg))
            {
                StartStep(leg);
            }
            else if (NeedsAdjustment(leg))
            {
                // A foot that is close enough to need no step, but is still off its exact
                // position, slides there with no lift and no step sound.
                leg.legGraphics.isSliding = true;
                StartStep(leg);
            }
        }
    }

    private bool NeedsStep(CubeLeg leg)
    {
        float sqrDistance = (leg.legData.idealFootPosition - leg.footPosition).sqrMagnitude;
        // 0.010000001 is 0.1 squared, so a step starts when the foot is more than 0.1 units from
        // its ideal spot. NeedsAdjustment uses 0.05 (0.0025 squared) against the exact foot
        // position.
        return sqrDistance > 0.010000001f;
    }

    private bool NeedsAdjustment(CubeLeg leg)
    {
        float sqrDistance = (leg.legData.idealFootPosition - leg.exactFootPosition).sqrMagnitude;
        return sqrDistance > 0.0025000002f;
    }

    private void StartStep(CubeLeg leg)
    {
        if (!leg.legGraphics.isStepping)
        {
            // A new step lasts until the group's next switch, but never less than the fast-step
            // time. Example: interval 0.4 and timer 0.1 give 0.3 s. A leg that is already stepping
            // only has its target moved.
            leg.legGraphics.stepDuration = Mathf.Max(_stepInterval - _stepTimer, leg.animationTimeFastStep);
            leg.legGraphics.stepTime = 0f;
            Vector3 localStart = Quaternion.Inverse(leg.T.rotation) * (leg.footPosition - leg.position);
            leg.legGraphics.localStartPosition = localStart;

            if (!leg.legGraphics.isSliding)
                _audio.OnLegAdded(leg);
        }

        leg.legGraphics.targetPosition = leg.legData.idealFootPosition;
        leg.legGraphics.isStepping = true;
    }

    private void UpdateStep(CubeLeg leg, float deltaTime)
    {
        if (!leg.legGraphics.isStepping)
            return;

        leg.legGraphics.stepTime += deltaTime;

        if (leg.legGraphics.stepTime < leg.legGraphics.stepDuration)
        {
            float progress = leg.footMovementCurve.Evaluate(leg.legGraphics.GetStepProgress());
            // The start point is stored in the body's local frame and rebuilt every frame, so it
            // travels with the body. Lift is added only to real steps, not to slides.
            Vector3 start = leg.T.rotation * leg.legGraphics.localStartPosition + leg.position;
            Vector3 offset = (leg.legGraphics.targetPosition - start) * progress;
            Vector3 lift = Vector3.zero;

            if (!leg.legGraphics.isSliding)
                lift = leg.up * leg.animationHeight * leg.footHeightCurve.Evaluate(progress);

            leg.footPosition = start + offset + lift;
        }
        else
        {
            if (leg.legData.IsGrounded() && !leg.legGraphics.isSliding)
                _audio.PlayLegHit(leg);

            leg.footPosition = leg.legGraphics.targetPosition;
            // With canStep cleared, the leg waits for its group's next turn before it can step
            // again.
            leg.legGraphics.canStep = false;
            leg.legGraphics.isStepping = false;
            leg.legGraphics.isSliding = false;
        }
    }

    private void UpdateRetraction(CubeLeg leg, float deltaTime)
    {
        if (!leg.isHidden && !leg.legData.IsGrounded())
        {
            // On the first airborne frame a slow step toward the retracted position begins, and
            // isRetracted then blocks new steps. While that step runs, its target follows
            // retractedPosition; once it ends, the foot is pinned there.
            if (!leg.legGraphics.isRetracted)
            {
                leg.legGraphics.stepTime = 0f;
                leg.legGraphics.stepDuration = leg.animationTimeSlowStep;
                Vector3 localStart = Quaternion.Inverse(leg.T.rotation) * (leg.footPosition - leg.position);
                leg.legGraphics.localStartPosition = localStart;
                leg.legGraphics.targetPosition = leg.retractedPosition;
                leg.legGraphics.isStepping = true;
                leg.legGraphics.isRetracted = true;
            }
            else if (leg.legGraphics.isStepping)
            {
                leg.legGraphics.targetPosition = leg.retractedPosition;
            }
            else
            {
                leg.footPosition = leg.retractedPosition;
            }
        }
        else
        {
            leg.legGraphics.isRetracted = false;
        }
    }
}
