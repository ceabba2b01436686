/*
 * Registers with the injected purchase flow in Start and unregisters in OnDestroy. On each mode
 * change it visits every MonoBehaviour below this object, inactive ones included.
 * ILifecycleControl components are closed in LookAround mode and opened otherwise.
 */
using Svelto.IoC;
using UnityEngine;

sealed class DisableOnGUIOpen : MonoBehaviour
{
    [Inject]
    public IPurchaseFlow cursorMode { private get; set; }

    void Start()
    {
        cursorMode.AddModeListener(OnCursorModeChanged);
    }

    void OnDestroy()
    {
        if (cursorMode != null)
            cursorMode.RemoveModeListener(OnCursorModeChanged);
    }

    void OnCursorModeChanged(Mode mode)
    {
        var comps = GetComponentsInChildren<MonoBehaviour>(true);

        foreach (var comp in comps)
        {
            if(comp is ILifecycleControl)
            {
                if(mode == Mode.Lock)
                    (comp as ILifecycleControl).Close();
                else
                    (comp as ILifecycleControl).Open();
            }
            
            // Components not tagged UI run only in Lock mode. This component is in the list too,
            // but its listener stays registered while disabled, so later changes still reach it.
            if (comp.tag != "UI")
                comp.enabled = ( mode == Mode.Lock );
        }
    }
}
