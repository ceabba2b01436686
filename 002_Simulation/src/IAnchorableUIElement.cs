/*
 * A UI element that can be anchored under a source or a UIRect, or that takes a new Transform
 * parent.
 */
using UnityEngine;

public interface IAnchorableUIElement
{
	void AnchorThisElementUnder(IAnchorUISource fillWithParent);

	void AnchorThisElementUnder(UIRect fillWithParent);

	void ReparentOnly(Transform parent);
}
