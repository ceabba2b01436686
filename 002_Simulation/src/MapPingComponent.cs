using Svelto.ES.Legacy;
using UnityEngine;

internal sealed class MapPingComponent : MonoBehaviour, IComponent
{
    public UILabel mapPingLabel;

    public Renderer[] mapPingRenderers;

    public float scalingUpPercentage;

    public float decreasingColorPercentage;

    private Vector3 _initialScale;

    private Color _initialColor = Color.white;

    private void Awake()
    {
        _initialScale = transform.localScale;
        if (mapPingLabel == null)
        {
            mapPingLabel = GetComponentInChildren<UILabel>(true);
        }
        if (mapPingRenderers == null || mapPingRenderers.Length == 0)
        {
            mapPingRenderers = GetComponentsInChildren<Renderer>(true);
        }
        if (mapPingRenderers.Length > 0)
        {
            _initialColor = mapPingRenderers[0].material.color;
        }
    }

    public void SetMapPingLabel(string label)
    {
        if (mapPingLabel != null)
        {
            mapPingLabel.text = label;
        }
    }

    public float GetCameraDistance()
    {
        Camera main = Camera.main;
        if (main == null)
        {
            return 0f;
        }
        return Vector3.Distance(main.transform.position, transform.position);
    }

    public float GetScalingUpPercentage()
    {
        return scalingUpPercentage;
    }

    public float GetDecresingColorPercentage()
    {
        return decreasingColorPercentage;
    }

    public Vector3 GetMapPingInitialScale()
    {
        return _initialScale;
    }

    public void SetMapPingScale(Vector3 scale)
    {
        transform.localScale = scale;
    }

    public Color GetMapPingInitialColor()
    {
        return _initialColor;
    }

    public void SetMapPingColor(Color color, Color fadedColor)
    {
        for (int i = 0; i < mapPingRenderers.Length; i++)
        {
            mapPingRenderers[i].material.color = i == 0 ? color : fadedColor;
        }
    }
}
