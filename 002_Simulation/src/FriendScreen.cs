using UnityEngine;

internal sealed class FriendScreen : MonoBehaviour
{
	public GameObject FriendMainContainer;
}
