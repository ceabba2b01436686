using UnityEngine;

internal sealed class ChatHistoryView : MonoBehaviour
{
}
