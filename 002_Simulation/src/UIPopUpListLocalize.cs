/*
 * Fills an NGUI popup list with translated strings for its keys, and rebuilds the list each time
 * Localization raises onLocalize.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPopUpListLocalize : MonoBehaviour
{
    [SerializeField]
    private List<string> keys;
    private UIPopupList _popUpList;

    private void Awake()
    {
        _popUpList = GetComponent<UIPopupList>();
        // The list is filled before subscribing, so it has entries even if no language change ever
        // happens.
        UpdatePopUpList();
        Localization.onLocalize += OnLanguageChanged;
    }

    private void OnDestroy()
    {
        // Unsubscribing here keeps the static event from calling a destroyed component.
        Localization.onLocalize -= OnLanguageChanged;
    }

    private void UpdatePopUpList()
    {
        // Clearing first keeps repeated language changes from duplicating the entries.
        _popUpList.Clear();

        for (int i = 0; i < keys.Count; i++)
        {
            // Each item's data is its key index, so for keys ["a","b"] the data stays 0 and 1
            // whatever the language.
            _popUpList.AddItem(StringTable.Instance.GetString(keys[i]), i);
        }
    }

    private void OnLanguageChanged()
    {
        UpdatePopUpList();
    }
}
