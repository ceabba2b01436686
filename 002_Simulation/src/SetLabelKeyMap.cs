/*
 * Shows on the attached UILabel the binding label of the named input action, refreshed each time
 * the object is enabled.
 */
using UnityEngine;

[RequireComponent(typeof(UILabel))]
class SetLabelKeyMap : MonoBehaviour
{
    public string actionName;

    private UILabel label;

    void Awake()
    {
        label = GetComponent<UILabel>();
    }

    private void OnEnable()
    {
        label.text = InputSystem.GetInstance().GetBindingLabel(actionName);
    }
}
