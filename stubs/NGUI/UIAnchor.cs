// Stand-in for NGUI's UIAnchor.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public Camera uiCamera;
}
