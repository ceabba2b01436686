using UnityEngine;

internal sealed class UISliderPanelMover : MonoBehaviour
{
	public UISlider slider;

	public Vector2 panelSize;

	private Vector3 _startPosition;

	private void Awake()
	{
		_startPosition = base.transform.localPosition;
	}

	public void OnValueChange()
	{
		float value = (!(slider != null)) ? 0f : slider.value;
		base.transform.localPosition = _startPosition + new Vector3(0f, value * panelSize.y, 0f);
	}
}
