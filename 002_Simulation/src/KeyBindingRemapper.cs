/*
 * Rebinds two actions to fixed keys through ControlMapStorage: action 77 goes to LeftControl and
 * action 35 goes to C. This happens only when the instance was built with platform 1 and
 * controller type 0.
 */
using System.Collections.Generic;
using UnityEngine;

internal sealed class KeyBindingRemapper
{
    public KeyBindingRemapper(ControlMapStorage rewiredProvider, uint platform, uint controllerType)
    {
        _rewiredProvider = rewiredProvider;
        _platform = platform;
        _controllerType = controllerType;
    }

    /// <summary>
    /// Walks every stored pair of element map and owning controller map. Entries for any other
    /// action are left untouched.
    /// </summary>
    public void RemapKeys(int playerID, Rewired.ControllerType controllerType)
    {
        if (_platform == 1u && _controllerType == 0u)
        {
            foreach (KeyValuePair<Rewired.ActionElementMap, Rewired.ControllerMap> pair in _controllerMaps)
            {
                if (pair.Key.actionId == 77)
                {
                    _rewiredProvider.ReplaceElementMapWithKey(playerID, controllerType, pair.Value, pair.Key, KeyCode.LeftControl);
                }
                else if (pair.Key.actionId == 35)
                {
                    _rewiredProvider.ReplaceElementMapWithKey(playerID, controllerType, pair.Value, pair.Key, KeyCode.C);
                }
            }
        }
    }

    /// <summary>
    /// Keyed by element map, so each element map appears at most once.
    /// </summary>
    private Dictionary<Rewired.ActionElementMap, Rewired.ControllerMap> _controllerMaps = new Dictionary<Rewired.ActionElementMap, Rewired.ControllerMap>();
    private uint _platform;
    private uint _controllerType;
    private ControlMapStorage _rewiredProvider;
}
