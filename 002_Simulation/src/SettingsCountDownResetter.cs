/*
 * Counts down ten seconds from each enable, showing the rounded remaining seconds with a localized
 * suffix. Once the time drops below zero, it sends ButtonType.Cancel to listener through a signal
 * chain and shows a zero text instead.
 */
using System.Text;
using UnityEngine;
using Svelto.SignalChain;

internal sealed class SettingsCountDownResetter : MonoBehaviour
{
    public Transform   listener;
    public UILabel     label;

    const float  CountDownTime = 10.0f;
    float        currentTime = CountDownTime;
    readonly StringBuilder _sb = new StringBuilder();

    void OnEnable()
    {
        currentTime = CountDownTime;
    }

    void Update ()
    {
        // At 3.4 seconds left, the label reads 3 followed by the localized word; Mathf.Round
        // rounds halves to even, so 2.5 shows as 2.
        if (currentTime >= 0.0f)
        {
            if (label != null)
            {
                _sb.Length = 0;
                _sb.AppendFormat("{0} {1}", Mathf.Round(currentTime), StringTableBase<StringTable>.Instance.GetString("LABEL_POPUP_SECONDS"));
                label.text = _sb.ToString();
            }           
        }
        else
        {
            if (listener != null)
            {
                // Runs on every frame after expiry, not just once, since currentTime keeps
                // falling.
                new SignalChain(listener).Send(ButtonType.Cancel);
            }

            if (label != null)
            {
                _sb.Length = 0;
                _sb.AppendFormat("{0} {1} ", StringTableBase<StringTable>.Instance.GetString("LABEL_POPUP_SECONDS"), 0f);
                label.text = _sb.ToString();
            }
        }

        currentTime -= Time.deltaTime;
    }
}
