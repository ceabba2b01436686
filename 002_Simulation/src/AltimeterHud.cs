using System.Globalization;
using UnityEngine;

internal sealed class AltimeterHud : MonoBehaviour
{
    public UILabel heightLabel;

    AltimeterManager _altimeterManager;
    ReadyGate _readyGate;

    public void SetAltimeterManager(AltimeterManager altimeterManager, ReadyGate readyGate)
    {
        _altimeterManager = altimeterManager;
        _readyGate = readyGate;
        _readyGate.Subscribe(OnReady);
    }

    void OnReady()
    {
        _altimeterManager.Subscribe(OnHeightChanged, OnActiveChanged);
    }

    void OnDestroy()
    {
        if (_readyGate != null)
        {
            _readyGate.Unsubscribe(OnReady);
        }
        if (_altimeterManager != null)
        {
            _altimeterManager.Unsubscribe(OnHeightChanged, OnActiveChanged);
        }
    }

    void OnHeightChanged(float height)
    {
        if (heightLabel != null)
        {
            heightLabel.text = height.ToString("0", CultureInfo.InvariantCulture);
        }
    }

    void OnActiveChanged(bool active)
    {
        gameObject.SetActive(active);
    }
}
