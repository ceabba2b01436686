/*
 * A UIDragScrollView subclass that declares its own empty OnDrag handler.
 */
using UnityEngine;

internal class UIScrollScrollView : UIDragScrollView
{
	private void OnDrag( Vector2 delta )
	{

	}
}
