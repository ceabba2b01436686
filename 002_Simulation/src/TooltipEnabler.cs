/*
 * Shows the assigned tooltip object while the pointer hovers and hides it when the pointer leaves.
 */
using UnityEngine;

public class TooltipEnabler : MonoBehaviour
{
    [SerializeField]
    private GameObject tooltip;


    /// <summary>
    /// NGUI calls OnHover with true on enter and false on exit, so the flag is used directly as the
    /// active state.
    /// </summary>
    private void OnHover(bool a)
    {
        tooltip.SetActive(a);
    }
}
