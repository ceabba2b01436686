/*
 * Edits one action's element mappings in a Rewired controller map. A binding is built for one
 * action id, one axis pole and one controller map. ClearBinding deletes this pole's mappings. The
 * two AssignElement overloads build a conflict-check assignment, either from captured polling data
 * or from an element name. Conflicting assignments are removed first, and then the controller map
 * replaces or creates the mapping. The action type and the split flag decide which axis range the
 * new mapping covers.
 */
using System.Collections.Generic;

internal sealed class ControllerBinding
{
    public ControllerBinding(
        int actionId,
        string actionName,
        Rewired.Pole axisContribution,
        System.Collections.Generic.IEnumerable<Rewired.ActionElementMap> elementMapsWithAction,
        Rewired.ControllerMap controllerMap,
        Rewired.InputActionType actionType,
        bool shouldSplitActionInDirections)
    {
        _actionId = actionId;
        _actionName = actionName;
        _axisContribution = axisContribution;
        _elementMapsWithAction = elementMapsWithAction;
        _controllerMap = controllerMap;
        _actionType = actionType;
        _shouldSplitActionInDirections = shouldSplitActionInDirections;
    }

    /// <summary>
    /// The stored action name is a string table key, so the returned text is whatever the table
    /// maps it to.
    /// </summary>
    public string GetActionName()
    {
        return StringTableBase<StringTable>.Instance.GetString(_actionName);
    }

    public bool IsButton()
    {
        return _actionType == Rewired.InputActionType.Button;
    }

    /// <summary>
    /// A binding counts as primary when the action is not split into directions. The name matching
    /// in AssignElement depends on this.
    /// </summary>
    public bool IsPrimary()
    {
        return !_shouldSplitActionInDirections;
    }

    public bool HasControllerMap()
    {
        return _controllerMap != null;
    }

    /// <summary>
    /// Only mappings whose axis contribution equals this binding's pole are deleted, so the
    /// opposite direction of the same action keeps its mapping. A null controller map makes this a
    /// no-op.
    /// </summary>
    public void ClearBinding()
    {
        if (_controllerMap == null)
            return;

        var elementMaps = _controllerMap.GetElementMapsWithAction(_actionId);
        for (int i = 0; i < elementMaps.Length; i++)
        {
            if (elementMaps[i].axisContribution == _axisContribution)
                _controllerMap.DeleteElementMap(elementMaps[i].id);
        }
    }

    /// <summary>
    /// Builds the assignment from the captured input and clears conflicts before writing. The
    /// assignment uses the captured controller's type and id together with this binding's map id.
    /// </summary>
    public void AssignElement(CapturedInput data)
    {
        var newElementMap = CreateElementAssignmentFromData(data.GetPollingInfo(), data.GetModifierKeys());
        HandleConflictingElementMaps(newElementMap);
        _controllerMap.ReplaceOrCreateElementMap(newElementMap.ToElementAssignment());
    }

    /// <summary>
    /// Gathers element identifiers from player 0's mouse, or from all of its joysticks. Any other
    /// controller type leaves the list empty, so nothing matches and the map is left unchanged.
    /// </summary>
    public void AssignElement(string elementName, Rewired.ControllerType controllerType)
    {
        var availableElements = new Svelto.DataStructures.FasterList<Rewired.ControllerElementIdentifier>();
        var player = Rewired.ReInput.players.GetPlayer(0);
        if (controllerType == Rewired.ControllerType.Mouse)
        {
            availableElements.AddRange(player.controllers.Mouse.ElementIdentifiers);
        }
        else if(controllerType == Rewired.ControllerType.Joystick)
        {
            for (var i = 0; i < player.controllers.Joysticks.Count; i++)
            {
                availableElements.AddRange(player.controllers.Joysticks[i].ElementIdentifiers);
            }
        }
        
        Rewired.ControllerElementIdentifier matchingElementIdentifier = null;
        // Stays Full unless a primary binding matches one end of an axis.
        var axisRange = Rewired.AxisRange.Full;
        for (int i = 0, count = availableElements.Count; i < count; i++)
        {
            // Split actions need an exact element name match and keep the Full range.
            if (!IsPrimary())
            {
                if (elementName == availableElements[i].name)
                {
                    matchingElementIdentifier = availableElements[i];
                    break;
                }
            }
            else
            {
                string positiveElementName;
                string negativeElementName;
                // Primary bindings match axis names with one of two looked-up suffixes appended,
                // which picks the positive or negative half. Non-axis elements match their plain
                // name and always take Positive, because the positive check runs first.
                if (availableElements[i].elementType == Rewired.ControllerElementType.Axis)
                {
                    positiveElementName = availableElements[i].name + ObfuscatedStrings.GetString(1517071793);
                    negativeElementName = availableElements[i].name + ObfuscatedStrings.GetString(1517071786);
                }
                else
                {
                    positiveElementName = availableElements[i].name;
                    negativeElementName = availableElements[i].name;
                }

                if (elementName == positiveElementName)
                {
                    matchingElementIdentifier = availableElements[i];
                    axisRange = Rewired.AxisRange.Positive;
                    break;
                }
                else if (elementName == negativeElementName)
                {
                    matchingElementIdentifier = availableElements[i];
                    axisRange = Rewired.AxisRange.Negative;
                    break;
                }
            }
        }

        // When no element name matches, no assignment is made and existing mappings are untouched.
        if (matchingElementIdentifier != null)
        {
            var newElementMap = new Rewired.ElementAssignmentConflictCheck(
                    0,
                    _controllerMap.controllerType, _controllerMap.controllerId, _controllerMap.id,
                    matchingElementIdentifier.elementType, matchingElementIdentifier.id,
                    axisRange, UnityEngine.KeyCode.None, Rewired.ModifierKeyFlags.None, _actionId, _axisContribution, false);
            HandleConflictingElementMaps(newElementMap);
            _controllerMap.ReplaceOrCreateElementMap(newElementMap.ToElementAssignment());
        }
    }

    private void HandleConflictingElementMaps(Rewired.ElementAssignmentConflictCheck newElementMap)
    {
        // Conflicting assignments are removed before the new one is written, so the
        // replace-or-create call that follows does not sit alongside an old conflicting mapping.
        if (Rewired.ReInput.controllers.conflictChecking.DoesElementAssignmentConflict(newElementMap, true, false))
        {
            Rewired.ReInput.controllers.conflictChecking.RemoveElementAssignmentConflicts(newElementMap, true, false);
        }
    }

    private Rewired.ElementAssignmentConflictCheck CreateElementAssignmentFromData(Rewired.ControllerPollingInfo pollingInfo, Rewired.ModifierKeyFlags modifierKeyFlags)
    {
        var elementAssignment = new Rewired.ElementAssignmentConflictCheck(
            0,
            pollingInfo.controllerType, pollingInfo.controllerId, _controllerMap.id,
            pollingInfo.elementType, pollingInfo.elementIdentifierId,
            GetAxisRange(pollingInfo), pollingInfo.keyboardKey, modifierKeyFlags, _actionId, _axisContribution, false);
        return elementAssignment;
    }

    /// <summary>
    /// A failed poll or a non-axis element gives Positive. An axis element bound to a split axis
    /// action gives Full. Otherwise the polled pole picks the half; for example, a negative pole on
    /// a button action gives Negative.
    /// </summary>
    private Rewired.AxisRange GetAxisRange(Rewired.ControllerPollingInfo pollingInfo)
    {
        if (!pollingInfo.success)
            return Rewired.AxisRange.Positive;

        var controllerElementType = pollingInfo.elementType;
        var axisPole = pollingInfo.axisPole;

        var range = Rewired.AxisRange.Positive;
        if (controllerElementType == Rewired.ControllerElementType.Axis)
        {
            if (_actionType == Rewired.InputActionType.Axis)
            {
                if (_shouldSplitActionInDirections)
                {
                    range = Rewired.AxisRange.Full;
                }
                else
                {
                    range = axisPole == Rewired.Pole.Positive ? Rewired.AxisRange.Positive : Rewired.AxisRange.Negative;
                }
            }
            else // button action
            {
                range = axisPole == Rewired.Pole.Positive ? Rewired.AxisRange.Positive : Rewired.AxisRange.Negative;
            }
        }
        return range;
    }

    private readonly int _actionId;
    private readonly string _actionName;
    private readonly Rewired.Pole _axisContribution;
    private readonly IEnumerable<Rewired.ActionElementMap> _elementMapsWithAction;
    private readonly Rewired.ControllerMap _controllerMap;
    private readonly Rewired.InputActionType _actionType;
    private readonly bool _shouldSplitActionInDirections;
}
