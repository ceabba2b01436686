/*
 * Shows a hint popup for a block and fades it in and out. Callers fill the labels with
 * SetUpLabelsForCubeType, then call Show or Hide, which only set a request flag. Update passes
 * that flag to DisplayHint every frame, and DisplayHint does the positioning, fading and panel
 * switching. A Show with a position also marks the popup for one repositioning, done on the next
 * frame before any fading.
 */
using UnityEngine;

internal sealed class CubeInfoPopupHint : HintPopup
{
	public float hintDelayTime = 1f;
	public float showSpeed = 0.5f;
	public float hideSpeed = 2f;

	private float _hidePanelStartAlpha = 1f;

	public UILabel headerLabel;

	public GameObject rosettePanel;

	private float _displayStartTime;
	private float _hideStartTime;
	private bool _displayPopup;
	private bool _controllerRequestsShow;
	private Vector3 _popuPosition;
	private Vector3 _popupOffset;
	private bool _forceReposition;

	private ConfigProvider _cubeCatelog;

	[Svelto.IoC.Inject]
	internal ConfigProvider cubeCatelog
	{
		private get
		{
			return _cubeCatelog;
		}
		set
		{
			_cubeCatelog = value;
		}
	}

	public void SetUpLabelsForCubeType (CubeTypeData cubeType, Loot.CubeRarity rarity)
	{
		FillInCubeHintInfo (cubeType);
		headerLabel.text = StringTable.Instance.GetString (cubeType.nameStrKey);
		SetUpRarityBackground (rarity);
	}

	/// <summary>
	/// The flag makes the next DisplayHint place the popup once, so later frames leave it where it
	/// is.
	/// </summary>
	public void Show(Vector3 position, Vector3 popupOffset, bool isShowRosette)
	{    
		_popuPosition = position;
		_popupOffset = popupOffset;
		rosettePanel.SetActive(isShowRosette);

		_controllerRequestsShow = true;
		_forceReposition = true;
	}

	public void Show()
	{    
		_controllerRequestsShow = true;
	}

	public void Hide()
	{    
		_controllerRequestsShow = false;
	}

	protected override void Start()
	{
		base.Start();
		panel.gameObject.SetActive(false);
	}

	void DisplayHint(bool show)
	{
		if (_forceReposition == true)
		{
			PositionPopup();
			_forceReposition = false;

		}
		// Entering or leaving the shown state records a start time. The hide branch also keeps the
		// current alpha, so hiding halfway through a fade-in fades down from there instead of
		// jumping to full.
		if (_displayPopup == false && show == true)
		{
			_displayPopup = true;
			panel.gameObject.SetActive(true);
			arrowPanel.gameObject.SetActive(true);
			panel.alpha = 0f;
			arrowPanel.alpha = 0f;
			_displayStartTime = Time.time;            
		}
		else if (_displayPopup == true && show == false)
		{
			_displayPopup = false;
			_hidePanelStartAlpha = panel.alpha;
			_hideStartTime = Time.time;
		}

		if (show == true)
		{
			if (Time.time - _displayStartTime > hintDelayTime)
			{
				// After the delay, alpha rises linearly to 1 over 1/showSpeed seconds: with delay
				// 1 and speed 0.5 the popup is fully visible 3 seconds after the request.
				float diffTime = (Time.time - hintDelayTime - _displayStartTime) * showSpeed;
				float newAlpha = Mathf.Lerp (0f, 1f, diffTime);
				panel.alpha = newAlpha;
				arrowPanel.alpha = newAlpha;
			}
		}
		else
		{
			// The fade-out lasts 1/hideSpeed seconds, 0.5 s with the default of 2. Once alpha
			// reaches 0 both panels are switched off.
			float diffTime = (Time.time - _hideStartTime) * hideSpeed;
			float newAlpha = Mathf.Lerp (_hidePanelStartAlpha, 0f, diffTime);
			panel.alpha = newAlpha;
			arrowPanel.alpha = newAlpha;
			if (panel.alpha <= 0)
			{
				panel.gameObject.SetActive(false);
				arrowPanel.gameObject.SetActive(false);
			}
		}
	}

	void PositionPopup()
	{
		// Converts the pixel position to coordinates centred on the screen and keeps the arrow's
		// depth: at 1920 by 1080, a point at (400, 600) becomes (-560, 60).
		Vector3 posTemp = new Vector3(_popuPosition.x - Screen.width / 2, _popuPosition.y - Screen.height / 2, arrowPanel.transform.localPosition.z);

		// On the left half the popup shifts right by the offset. On the right half it shifts left
		// and the panel offset is mirrored.
		if (_popuPosition.x <= Screen.width / 2)
		{
			posTemp.x = posTemp.x + _popupOffset.x;

			arrowPanel.transform.localPosition = posTemp;
			arrowPanel.transform.localEulerAngles = new Vector3(0, 0, 90f);

			panel.transform.localPosition = posTemp + new Vector3(panelOffsetAbove.x, border.height + panelOffsetAbove.y, 0);
		}

		if (_popuPosition.x > Screen.width / 2)
		{
			posTemp.x = posTemp.x - _popupOffset.x;
			arrowPanel.transform.localPosition = posTemp;
			arrowPanel.transform.localEulerAngles = new Vector3(0, 0, -90f);

			panel.transform.localPosition = posTemp + new Vector3(-panelOffsetAbove.x, border.height + panelOffsetAbove.y, 0);
		}
	}

	void Update()
	{
		if (_controllerRequestsShow)
			DisplayHint(true); 
		else
			DisplayHint(false); 
	}
}
