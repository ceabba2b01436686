/*
 * Exposes the projector's _TintColor as the animatable color field. Awake seeds the field, and
 * Update writes it back only when it changes.
 */
using UnityEngine;

public class AnimatedProjector : MonoBehaviour
{
    private Material _material;
    public Color color;
    private Color _color;

    void Awake()
    {
        _material = GetComponent<Projector>().material;
        _color = _material.GetColor("_TintColor");
        color = _color;
    }

    void Update()
    {
        if (color != _color)
        {
            _color = color;
            _material.SetColor("_TintColor", _color);
        }
    }
}
