using UnityEngine;

internal sealed class PanelView : MonoBehaviour
{
}
