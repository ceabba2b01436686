/*
 * While the mouse is over the given panel, moves this object's UISlider by the wheel axis times
 * scrollSpeed.
 */
using UnityEngine;

internal class UISliderPanelMouseWheelScroller : MonoBehaviour
{
	public float scrollSpeed = 1f;
	public UIPanel panel;

	private Camera _uiCam;
	private UISlider _slider;

	void Start()
	{
		_slider = GetComponent<UISlider>();
		_uiCam = UICamera.mainCamera;
	}

	void Update()
	{
		Vector3 mousePosition = _uiCam.ScreenToWorldPoint( Input.mousePosition );

		if( panel.IsVisible( mousePosition ) )
		{
			var wheelScrollAmount = Input.GetAxis( "Mouse ScrollWheel" );

			if( wheelScrollAmount != 0 )
			{
				// Subtraction makes wheel-up lower the value; for example, axis 0.1 with speed 2
				// subtracts 0.2.
				_slider.value = _slider.value - ( wheelScrollAmount * scrollSpeed );
			}
		}
	}
}
