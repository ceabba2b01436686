/*
 * Reads and writes the value of a linked UISlider, returning 0 and ignoring writes when none is
 * assigned.
 */
using UnityEngine;

internal sealed class UISliderMoverCollider : MonoBehaviour
{
	public UISlider slider;

	public float GetSliderValue()
	{
		if( slider != null )
			return slider.value;

		return 0;
	}

	public void SetSliderValue( float val )
	{
		if( slider != null )
			slider.value = val;
	}
}
