/*
 * Turns mouse-wheel input into a change in the scroll position of the linked BetterUITextList.
 */
using UnityEngine;

internal class UIScrollTextList : MonoBehaviour
{
	public BetterUITextList textList;


	void Awake()
	{
		
	}

	void OnScroll( float wheelDelta )
	{
		int scrollHeight = textList.GetScrollHeight();

		if( scrollHeight != 0 )
		{
			wheelDelta *= textList.GetLineHeight();

			// Wheel steps become a distance in lines' height, then a fraction of the scroll
			// height. For example, a delta of 1, a line height of 20 and a scroll height of 200
			// lower scrollValue by 0.1.
			textList.scrollValue -= wheelDelta / scrollHeight;
		}
	}
}
