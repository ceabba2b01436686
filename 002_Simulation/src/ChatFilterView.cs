using UnityEngine;

internal sealed class ChatFilterView : MonoBehaviour
{
}
