/*
 * Drives a ping selection wheel on the minimap from mouse drags. UpdateValues, registered on a
 * StatusSource, records the press point when any of three axis values turns positive while the
 * minimap's ping context is active. It clears the held flag when none are positive. While the
 * button is held, Tick measures the drag from the press point. A long enough drag highlights one
 * of three ping buttons by its direction and resets the others, and a short one resets all three
 * and selects UNKNOWN. Both views must have been added through Add before input arrives.
 */
using System;
using Simulation;
using Svelto.ES.Legacy;
using Svelto.Ticker;
using UnityEngine;

internal sealed class PingWheelEngine : IEngine, IInjectionListener, ITickable, ITickableBase
{
    #region Variables
    /// <summary>
    /// Set by Add and cleared by Remove. Tick and UpdateValues read them without checking for null.
    /// </summary>
    private MinimapView2 icommandMiniMapDep_;
    private PingSelectorView iUiButton_;

    /// <summary>
    /// Press state: mousePos is the raw screen position at the press, and pressedMousePos is the
    /// same point in minimap-local coordinates.
    /// </summary>
    private bool isRightMouseHeld;
    private Vector3 mousePos;
    private Vector3 pressedMousePos;
    #endregion region

    public PingWheelEngine()
    {
        isRightMouseHeld = false;
        mousePos = new Vector3(0, 0, 0);
        pressedMousePos = new Vector3(0, 0, 0);
    }

    void IInjectionListener.OnDependenciesInjected()
    {

    }

    #region IEngine
    /// <summary>
    /// Component types routed to Add and Remove.
    /// </summary>
    public Type[] AcceptedComponents()
    {
        return new[] { typeof(MinimapView2), typeof(PingSelectorView), typeof(StatusSource) };
    }

    /// <summary>
    /// Stores the views and subscribes UpdateValues to input from a StatusSource. Remove undoes
    /// each case.
    /// </summary>
    public void Add(IComponent aComponent)
    {
        if (aComponent is StatusSource)
        {
            (aComponent as StatusSource).AddInputListener(new Action<CharacterInputArgs>(UpdateValues));
        }
        else if (aComponent is MinimapView2)
        {
            icommandMiniMapDep_ = aComponent as MinimapView2;
        }
        else if (aComponent is PingSelectorView)
        {
            iUiButton_ = aComponent as PingSelectorView;
        }

    }

    public void Remove(IComponent aComponent)
    {
        if (aComponent is StatusSource)
        {
            (aComponent as StatusSource).RemoveInputListener(new Action<CharacterInputArgs>(UpdateValues));
        }
        else if (aComponent is MinimapView2)
        {
            icommandMiniMapDep_ = null;
        }
        else if (aComponent is PingSelectorView)
        {
            iUiButton_ = null;
        }
    }
    #endregion

    /// <summary>
    /// Acts only while the button is held.
    /// </summary>
    public void Tick(float aDeltaTimeSec)
    {
        if (isRightMouseHeld)
        {
            float angle;
            float halfMapSize;
            float wheelScale;
            Vector2 uiOffset = icommandMiniMapDep_.GetPixelOffset();
            halfMapSize = icommandMiniMapDep_.GetScaledHalfMapSize();
            float unscaledHalfMapSize = icommandMiniMapDep_.GetUnscaledHalfMapSize();
            Vector3 origPosMouse = Input.mousePosition;

            // This uses the same local transform as the press point. The x flip here and the
            // negation below cancel, so direction equals the raw screen drag.
            Vector3 currentPos = new Vector3(Screen.width - origPosMouse.x + uiOffset.x, origPosMouse.y - uiOffset.y, origPosMouse.z);

            Vector3 direction = currentPos - pressedMousePos;

            direction = new Vector3(-direction.x, direction.y, direction.z);

            // Vector3.Angle gives 0 to 180 degrees from straight up, and drags to the right are
            // made negative. A drag straight right gives -90 and selects MOVE_HERE, straight left
            // gives 90 and selects DANGER, and straight up gives 0 and selects GOING_HERE.
            angle = Vector3.Angle(Vector3.up, direction);
            float dot = Vector3.Dot(Vector3.right, direction);

            if (dot > 0)
            {
                angle = -angle;
            }

            // Uses the press position, not the current one, so the threshold stays fixed for the
            // whole drag.
            if (IsOutOfOuterWheel(mousePos))
            {
                wheelScale = 2f;
            }
            else
            {
                wheelScale = 1.5f;
            }

            // The pixel threshold follows the map scale. Example: scaled half size 100, unscaled
            // 50, inside the outer wheel gives 16 × 2 × 1.5 = 48.
            if (direction.magnitude > 16.0f * (halfMapSize / unscaledHalfMapSize) * wheelScale)
            {
                if (angle > 60.0f)
                {
                    EnableToggle(PingType.DANGER);
                    DisableToggle(PingType.MOVE_HERE);
                    DisableToggle(PingType.GOING_HERE);
                }
                else if (angle < -60.0f)
                {
                    EnableToggle(PingType.MOVE_HERE);
                    DisableToggle(PingType.GOING_HERE);
                    DisableToggle(PingType.DANGER);
                }
                else if (angle < 60.0f && angle > -60.0f)
                {
                    EnableToggle(PingType.GOING_HERE);
                    DisableToggle(PingType.MOVE_HERE);
                    DisableToggle(PingType.DANGER);
                }
            }
            else
            {
                DisableToggle(PingType.MOVE_HERE);
                DisableToggle(PingType.GOING_HERE);
                DisableToggle(PingType.DANGER);

                iUiButton_.SetSelectedPingType(PingType.UNKNOWN);
            }
        }
    }

    /// <summary>
    /// Input arriving while the ping context is inactive changes nothing, a release included. The
    /// press point is captured only on the first positive input and is not updated while the button
    /// is held.
    /// </summary>
    void UpdateValues(CharacterInputArgs aClickInstance)
    {
        float x = aClickInstance.axisValues[16];
        float y = aClickInstance.axisValues[17];
        float z = aClickInstance.axisValues[18];
        
        if (icommandMiniMapDep_.GetIsPingContextActive())
        {
            if (x > 0 || y > 0 || z > 0)
            {
                if (!isRightMouseHeld)
                {
                    mousePos = Input.mousePosition;
                    Vector2 uiOffset = icommandMiniMapDep_.GetPixelOffset();
                    pressedMousePos = new Vector3(Screen.width - mousePos.x + uiOffset.x, mousePos.y - uiOffset.y, mousePos.z);
                    isRightMouseHeld = true;
                }
            }
            else
            {
                isRightMouseHeld = false;
            }
        }
    }

    /// <summary>
    /// True when the press point, in minimap-local coordinates, lies beyond twice the scaled half
    /// size on either axis. Tick then uses the larger wheel scale.
    /// </summary>
    private bool IsOutOfOuterWheel(Vector3 mousePos)
    {
        Vector2 uiOffset = icommandMiniMapDep_.GetPixelOffset();
        float halfMapSize = icommandMiniMapDep_.GetScaledHalfMapSize();
        Vector3 localPressedMousePos = new Vector3(Screen.width - mousePos.x + uiOffset.x, mousePos.y - uiOffset.y, mousePos.z);

        if (localPressedMousePos.x > halfMapSize * 2 || localPressedMousePos.y > halfMapSize * 2)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Acts only on enabled buttons that are not already hovered, so the selection change and the
    /// sound happen once per entry rather than on every tick.
    /// </summary>
    private void EnableToggle(PingType aType)
    {
        if (iUiButton_.GetButtonsEnabledOfType(aType))
        {
            if (iUiButton_.GetStateButtonsOfType(aType) != UIButtonColor.State.Hover)
            {
                iUiButton_.SetStateButtonsOfType(aType, UIButtonColor.State.Hover);
                iUiButton_.SetHoverButtonScalerOfType(aType, true);
                iUiButton_.SetSelectedPingType(aType);
                Fabric.EventManager.Instance.PostEvent("Play_UI_minimap_buttons_nav", Fabric.EventAction.PlaySound);
            }
        }
    }

    /// <summary>
    /// Returns an enabled button to Normal and turns its hover scaler off. The selected ping type
    /// is left as it is.
    /// </summary>
    private void DisableToggle(PingType aType)
    {
        if (iUiButton_.GetButtonsEnabledOfType(aType))
        {
            if (iUiButton_.GetStateButtonsOfType(aType) != UIButtonColor.State.Normal)
            {
                iUiButton_.SetStateButtonsOfType(aType, UIButtonColor.State.Normal);
                iUiButton_.SetHoverButtonScalerOfType(aType, false);
            }
        }
    }
}
