using Simulation;
using Svelto.ES.Legacy;
using Svelto.IoC;
using UnityEngine;

internal sealed class MinimapView2 : MonoBehaviour, IComponent
{
	public Vector2 pixelOffset;

	public float halfMapSize = 100f;

	public float zoomedScale = 2f;

	public float closeTime = 0.5f;

	public Texture2D pingMouseCursor;

	public Texture2D defaultMouseCursor;

	public string[] pingIndicatorNames = new string[0];

	public Transform worldTopLeft;

	public Transform worldBottomRight;

	[Inject]
	internal TransformChangeEvent worldCornersChanged { private get; set; }

	private bool _canPing;

	private bool _isPingContextActive;

	private bool _isZoomed;

	private void Start()
	{
		worldCornersChanged.Raise(worldTopLeft, worldBottomRight);
	}

	public Vector2 GetPixelOffset()
	{
		return pixelOffset;
	}

	public float GetUnscaledHalfMapSize()
	{
		return halfMapSize;
	}

	public float GetScaledHalfMapSize()
	{
		return (!_isZoomed) ? halfMapSize : (halfMapSize * zoomedScale);
	}

	public bool GetCanPing()
	{
		return _canPing;
	}

	public void SetCanPing(bool canPing)
	{
		_canPing = canPing;
	}

	public bool GetIsPingContextActive()
	{
		return _isPingContextActive;
	}

	public void SetIsPingContextActive(bool active)
	{
		_isPingContextActive = active;
	}

	public bool GetIsMinimapZoomed()
	{
		return _isZoomed;
	}

	public void ToggleMinimap()
	{
		_isZoomed = !_isZoomed;
	}

	public Texture2D GetPingMouseCursor()
	{
		return pingMouseCursor;
	}

	public Texture2D GetDefaultMouseCursor()
	{
		return defaultMouseCursor;
	}

	public float GetCloseTime()
	{
		return closeTime;
	}

	public string GetPingIndicatorNameOfType(PingType pingType)
	{
		int index = (int)pingType;
		return (index < pingIndicatorNames.Length) ? pingIndicatorNames[index] : pingType.ToString();
	}
}
