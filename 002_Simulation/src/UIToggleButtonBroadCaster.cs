/*
 * On click, broadcasts the toggle object to listeners through a SignalChain rooted at
 * listenerParent. The toggle object defaults to this GameObject.
 */
using Svelto.SignalChain;
using UnityEngine;

internal sealed class UIToggleButtonBroadcaster : MonoBehaviour
{
	public Transform listenerParent;
	public GameObject toggleObject;

	void Awake()
	{
		if( toggleObject == null )
			toggleObject = this.gameObject;
	}

	public void OnClick()
	{
		new SignalChain( listenerParent ).Broadcast( toggleObject );
	}
}
