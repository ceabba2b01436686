/*
 * Pairs with a focus-aware input field so that a placeholder label disappears while the field has
 * focus and reappears on leaving only when the field is empty.
 */
using UnityEngine;

/// <summary>
/// RequireComponent makes sure the input component exists when Awake calls GetComponent.
/// </summary>
[RequireComponent(typeof(UIInputWithFocusEvents))]
internal class UIInputPlaceholder : MonoBehaviour
{
    public UILabel placeholder;

    private UIInputWithFocusEvents _input;

    private void Awake()
    {
        _input = GetComponent<UIInputWithFocusEvents>();
        _input.OnInputGetFocus += OnInputGetFocus;
        _input.OnInputLoseFocus += OnInputLoseFocus;
    }

    private void OnInputLoseFocus()
    {
        // If text was typed, the placeholder stays hidden after focus is lost; a null placeholder
        // is tolerated in both handlers.
        if (_input.value == string.Empty && placeholder != null)
        {
            placeholder.gameObject.SetActive(true);
        }
    }

    private void OnInputGetFocus()
    {
        if (placeholder != null)
        {
            placeholder.gameObject.SetActive(false);
        }
    }
}
