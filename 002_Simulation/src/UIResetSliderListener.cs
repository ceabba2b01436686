/*
 * Sets this object's slider back to resetValue when a ResetSlider button signal arrives.
 */
#region

using Svelto.SignalChain;
using UnityEngine;

#endregion

internal sealed class UIResetSliderListener : MonoBehaviour, IChainListener
{
    /// <summary>
    /// Defaults to 1, which puts an NGUI slider at its full end.
    /// </summary>
    public float resetValue = 1;

    private UISlider _slider;

    private void Start()
    {
        _slider = GetComponent<UISlider>();
    }

    public void Listen(object payload)
    {
        if (payload is ButtonType)
        {
            ButtonType type = (ButtonType)(int)payload;

            if (type == ButtonType.ResetSlider)
            {
                // The guard covers objects with no UISlider, where GetComponent left the field
                // null.
                if (_slider != null)
                {
                    _slider.value = resetValue;
                }
            }
        }
    }
}
