/*
 * Persists Rewired input bindings for the logged-in user to an XML file named after that username,
 * and edits controller maps when a binding changes. Save and Load wrap SaveAsXML and LoadFromXML
 * around that file. The two Replace methods share one sequence: build a conflict check for the new
 * assignment, drop this map's old bindings for the same action and direction, clear conflicting
 * assignments, then write the new element map. The key builders produce slash-separated paths from
 * the player, map category, layout, hardware identifier and, for joysticks, the hardware type
 * GUID.
 */
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

internal sealed partial class ControlMapStorage : ControlMapStorageBase
{
    public ControlMapStorage()
    {
    }

    private uint _platform;
    private KeyBindingRemapper _remapper;

    /// <summary>
    /// The path is relative, so the file lands in the process's current working directory. Each
    /// user gets a separate file; for example, username "Pilot" maps to "Pilot_inputCache".
    /// </summary>
    private string FileName { get { return Authentication.User.Instance().Username + "_inputCache"; } }

	public void Save()
    {
        string saveFilePath = FileName;
		XmlDocument doc = SaveAsXML();
	    // When SaveAsXML returns null, nothing is written and any existing file keeps its old
	    // contents.
	    if (doc != null)
	    {
		    doc.Save(saveFilePath);
	    }
    }

    public void Load()
    {
        string saveFilePath = FileName;

        // A missing file is not an error; the current bindings simply stay as they are.
        if (!System.IO.File.Exists(saveFilePath))
        {
            return;
        }

        XmlDocument doc = new XmlDocument();
        // With no resolver, the parser does not fetch external DTDs or entities referenced by the
        // file.
        doc.XmlResolver = null;
        doc.Load(saveFilePath);
        LoadFromXML(doc);
    }

    public bool Exists()
    {
        string saveFilePath = FileName;

        return System.IO.File.Exists(saveFilePath);
    }

    public void DeleteFile()
    {
        string saveFilePath = FileName;

        if (System.IO.File.Exists(saveFilePath))
        {
            System.IO.File.Delete(saveFilePath);
        }
    }

    /// <summary>
    /// Appends a name element and a value element as two siblings under the parent; the value is
    /// not nested inside the name.
    /// </summary>
    private static void CreateElement_Internal(XmlDocument doc, XmlNode parentElement, string name, string value)
	{
        XmlNode tmpElement = doc.CreateElement("name");
        tmpElement.InnerText = name;
        parentElement.AppendChild(tmpElement);

        XmlNode tmpElement2 = doc.CreateElement("value");
        tmpElement2.InnerText = value;
        parentElement.AppendChild(tmpElement2);
    }

    /// <summary>
    /// Rebinds an action to the element already described by actionMap. The order matters: this
    /// map's existing bindings for the same action and axis contribution are deleted first, then
    /// conflicting assignments are removed, and only then is the new assignment written.
    /// </summary>
    public void ReplaceElementMap(int controllerId, Rewired.ControllerType controllerType, Rewired.ControllerMap controllerMap, Rewired.ActionElementMap actionMap)
    {
        Rewired.ElementAssignmentConflictCheck conflictCheck = new Rewired.ElementAssignmentConflictCheck(0, controllerType, controllerId, controllerMap.id,
            actionMap.elementType, actionMap.elementIdentifierId, actionMap.axisRange, actionMap.keyCode, actionMap.modifierKeyFlags,
            actionMap.actionId, actionMap.axisContribution, actionMap.invert);

        ForceControllerMenuAssignment(actionMap, controllerMap);

        SolveControllerMapConflicts(conflictCheck);

        controllerMap.ReplaceOrCreateElementMap(conflictCheck.ToElementAssignment());
    }

    /// <summary>
    /// Follows the same sequence as ReplaceElementMap, but takes keyCode in place of
    /// actionMap.keyCode. It keeps the element, axis range, modifiers, contribution and invert flag
    /// from actionMap.
    /// </summary>
    public void ReplaceElementMapWithKey(int controllerId, Rewired.ControllerType controllerType, Rewired.ControllerMap controllerMap, Rewired.ActionElementMap actionMap, KeyCode keyCode)
    {
        Rewired.ElementAssignmentConflictCheck conflictCheck = new Rewired.ElementAssignmentConflictCheck(0, controllerType, controllerId, controllerMap.id,
            actionMap.elementType, actionMap.elementIdentifierId, actionMap.axisRange, keyCode, actionMap.modifierKeyFlags,
            actionMap.actionId, actionMap.axisContribution, actionMap.invert);

        ForceControllerMenuAssignment(actionMap, controllerMap);

        SolveControllerMapConflicts(conflictCheck);

        controllerMap.ReplaceOrCreateElementMap(conflictCheck.ToElementAssignment());
    }

    /// <summary>
    /// Deletes every element map on this controller map that is bound to the same action with the
    /// same axis contribution. Maps with the other contribution, such as the opposite half of an
    /// axis, are kept.
    /// </summary>
    private void ForceControllerMenuAssignment(Rewired.ActionElementMap actionMap, Rewired.ControllerMap controllerMap)
    {
        Rewired.ActionElementMap[] elementMaps = controllerMap.GetElementMapsWithAction(actionMap.actionId);
        if (elementMaps != null)
        {
            foreach (Rewired.ActionElementMap em in elementMaps)
            {
                if (em.axisContribution != actionMap.axisContribution) continue;
                controllerMap.DeleteElementMap(em.id);
            }
        }
    }

    private void SolveControllerMapConflicts(Rewired.ElementAssignmentConflictCheck conflictCheck)
    {
        // The same two flags are passed to the check and to the removal, so both consider the same
        // set of conflicts.
        if (Rewired.ReInput.controllers.conflictChecking.DoesElementAssignmentConflict(conflictCheck, true, false))
        {
            Rewired.ReInput.controllers.conflictChecking.RemoveElementAssignmentConflicts(conflictCheck, true, false);
		}
    }

    /// <summary>
    /// Returns the text of the value child of the entry found by an XPath built from map and name.
    /// string.Empty means no entry was found, and callers treat that as "skip".
    /// </summary>
    private static string LoadFromXML_Internal(XmlNode doc, string map, string name)
    {
        string xpath = ObfuscatedStrings.GetString(1517087189) + map + ObfuscatedStrings.GetString(1517087168) + name + ObfuscatedStrings.GetString(1517087196);
        XmlNode node = doc.SelectSingleNode(xpath);
        if (node == null) return string.Empty;
        XmlNode valueNode = node.SelectSingleNode("value");
        return valueNode.InnerText;
    }

    /// <summary>
    /// Produces "&lt;player key&gt;/InputBehaviors/&lt;behavior id&gt;"; for example, behavior 2
    /// ends in "/InputBehaviors/2".
    /// </summary>
    private string GetJoystickMapString(Rewired.Player player, Rewired.InputBehavior inputBehavior)
    {
        string key = GetPlayerMapKey(player);
        key += "/InputBehaviors";
        key += "/" + inputBehavior.id;
        return key;
    }

    /// <summary>
    /// Path segments, in order: player key, "/ControllerMaps", map type, category id, layout id and
    /// hardware identifier. Joystick maps add a final hardware type GUID segment, so their keys are
    /// one segment longer than other controller types'.
    /// </summary>
    private string GetJoystickMapKey(Rewired.Player player, Rewired.ControllerMapSaveData saveData)
    {
        string key = GetPlayerMapKey(player);
        key += "/ControllerMaps";
        key += "/" + saveData.mapTypeString;
        key += "/" + saveData.map.categoryId + "/" + saveData.map.layoutId;
        key += "/" + saveData.controllerHardwareIdentifier;
        if (saveData.mapType == typeof(Rewired.JoystickMap))
        {
            key += "/" + (((Rewired.JoystickMapSaveData)saveData).joystickHardwareTypeGuid).ToString();
        }
        return key;
    }

    /// <summary>
    /// Calibration keys start at "/CalibrationMaps" and contain no player segment, so one key
    /// covers every player using the same controller type, hardware identifier and type GUID.
    /// </summary>
    private string GetJoystickCalibrationMapKey(Rewired.JoystickCalibrationMapSaveData saveData)
    {
        string key = string.Empty;
        key += "/CalibrationMaps";
        key += "/" + ((Rewired.CalibrationMapSaveData)saveData).controllerType.ToString();
        key += "/" + ((Rewired.CalibrationMapSaveData)saveData).hardwareIdentifier;
        key += "/" + (saveData.joystickHardwareTypeGuid).ToString();
        return key;
    }

    /// <summary>
    /// Looks up every category and layout pair for this controller type. With C categories and L
    /// layouts that is C×L lookups (for example 3×2 = 6). Only non-empty values are returned, in
    /// category-then-layout order. When excludeNonUserAssignableActions is set, categories not
    /// marked user-assignable are skipped entirely.
    /// </summary>
    private List<string> GetInputFunctionKeyAssignments(Rewired.Player player, bool excludeNonUserAssignableActions, Rewired.ControllerType controllerType, Rewired.Controller controller, XmlNode doc)
    {
        List<string> keyList = new List<string>();

        var mapCategories = Rewired.ReInput.mapping.MapCategories;
        for (int i = 0; i < mapCategories.Count; i++)
        {
            var category = mapCategories[i];

            if (excludeNonUserAssignableActions && !category.userAssignable) continue; // skip non-user assignable categories

            var layouts = Rewired.ReInput.mapping.MapLayouts(controllerType);
            for (int j = 0; j < layouts.Count; j++)
            {
                var layout = layouts[j];
                var key = GetInputFunctionKeyAssignment(player, controllerType, category.id, layout.id, controller);
                string val = LoadFromXML_Internal(doc, ObfuscatedStrings.GetString(1517086280), key);
                if (val == string.Empty) continue; // no value; skip
                keyList.Add(val);
            }
        }
        return keyList;
    }

    /// <summary>
    /// Builds the same path shape as GetJoystickMapKey, but takes the pieces from a connected
    /// controller instead of from save data.
    /// </summary>
    private string GetInputFunctionKeyAssignment(Rewired.Player player, Rewired.ControllerType controllerType, int mapCategoryId, int layoutId, Rewired.Controller controller)
    {
        string key = GetPlayerMapKey(player);
        key += "/ControllerMaps";
        key += "/" + controller.mapTypeString;
        key += "/" + mapCategoryId + "/" + layoutId;
        key += "/" + controller.hardwareIdentifier;
        if (controllerType == Rewired.ControllerType.Joystick)
        {
            // Precondition: when controllerType is Joystick, controller must be a
            // Rewired.Joystick, otherwise this cast throws.
            Rewired.Joystick joystick = (Rewired.Joystick)controller;
            key += "/" + (joystick.hardwareTypeGuid).ToString();
        }
        return key;
    }

    /// <summary>
    /// Connected-device counterpart of the save-data calibration key, with the same segment order.
    /// </summary>
    private string GetJoystickCalibrationMapKey(Rewired.Joystick joystick)
    {
        string key = string.Empty;
        key += "/CalibrationMaps";
        key += "/" + joystick.type.ToString();
        key += "/" + joystick.hardwareIdentifier;
        key += "/" + (joystick.hardwareTypeGuid).ToString();
        return key;
    }

    /// <summary>
    /// Every player-scoped key begins with this fixed prefix followed by player.name, so a
    /// different player name yields entirely different keys.
    /// </summary>
    private string GetPlayerMapKey(Rewired.Player player)
    {
        return ObfuscatedStrings.GetString(1517086920) + player.name;
    }
}
