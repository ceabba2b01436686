// Stand-in for NGUI's UIDragScrollView.
using UnityEngine;

public class UIDragScrollView : MonoBehaviour
{
}
