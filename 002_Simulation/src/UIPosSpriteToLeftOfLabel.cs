/*
 * Places a sprite to the left of a label, at a distance that grows with the label's character
 * count.
 */
#region

using UnityEngine;

#endregion

internal sealed class UIPosSpriteToLeftOfLabel : MonoBehaviour
{
    public UILabel label;

    public float fontSize;

    public Vector3 offset;

    private UISprite _sprite;

    private int _lastLength = -1;

    private void Start()
    {
        _sprite = GetComponent<UISprite>();
    }

    /// <summary>
    /// The position is computed from label.text.Length multiplied by fontSize, used as a fixed
    /// width per character.
    /// </summary>
    private void Update()
    {
        if (label != null && _sprite != null)
        {
            int length = label.text.Length;

            if (_lastLength != length)
            {
                _lastLength = length;
                // For a label at (100,0,0), fontSize 10, text length 4 and offset (5,0,0), the
                // sprite lands at (55,0,0).
                _sprite.transform.localPosition = label.transform.localPosition - new Vector3(fontSize * length, 0) - offset;
            }
        }
    }
}
