/*
 * Each frame, casts a ray from the mouse through the UI camera against the UI layer. When the ray
 * hits a CubeCellWidget, the hint is filled with that cube type's catalogue entry and rarity
 * background, then faded in after a delay. Any other hit, or no hit, fades it out. Start must run
 * before Update so that the camera and layer mask are set.
 */
using Loot;
using Mothership;
using UnityEngine;

internal sealed class UISelectorHintPopup : HintPopup
{
	public float hintDelayTime = 1.0f;
	public float showSpeed = 1.0f;
	public float hideSpeed = 2.0f;

	private float _hidePanelStartAlpha = 1.0f;
	private Camera _uiCam;
	private RaycastHit _hit;
	private CubeTypeID _currentType;
	private float _displayStartTime = 0f;
	private float _hideStartTime = 0f;
	private bool _displayPopup = false;
	private Collider _lastCollider;
	private LayerMask _layerMask;

	[Svelto.IoC.Inject]
	internal ConfigProvider cubeCatelog { private get; set; }

	[Svelto.IoC.Inject]
	internal ICubeDataSource cubeRecyclerData { private get; set; }

	protected override void Start()
	{
		base.Start();
		int layer = LayerMask.NameToLayer( "UI" );
		// Turns the layer index into a single-bit mask so the raycast only tests UI-layer
		// colliders.
		_layerMask = 1 << layer;

		UIAnchor anchor = GetComponent<UIAnchor>();
		if( anchor != null )
			_uiCam = anchor.uiCamera;

		panel.gameObject.SetActive( false );
	}

	void OnEnable()
	{
		panel.alpha = 0.0f;
		arrowPanel.alpha = 0.0f;
		panel.gameObject.SetActive( false );
		arrowPanel.gameObject.SetActive( false );
	}

	void DisplayHint( bool b )
	{
		// The first true call after a hidden state restarts the delay clock from a transparent
		// popup.
		if( !_displayPopup && b )
		{
			_displayPopup = true;
			panel.gameObject.SetActive( true );
			arrowPanel.gameObject.SetActive( true );
			panel.alpha = 0.0f;
			arrowPanel.alpha = 0.0f;
			_displayStartTime = Time.time;
		}
		if( _displayPopup && !b )
		{
			_displayPopup = false;
			// Fading out starts from the current alpha, so a half-shown popup fades out without
			// jumping to full.
			_hidePanelStartAlpha = panel.alpha;
			_hideStartTime = Time.time;

		}

		if( b )
		{
			if( Time.time - _displayStartTime > hintDelayTime )
			{
				// With hintDelayTime 1 and showSpeed 1, the popup is transparent for 1 second and
				// half visible at 1.5 seconds. Lerp clamps, so it is fully shown from 2 seconds
				// on.
				float t = ( Time.time - hintDelayTime - _displayStartTime ) * showSpeed;
				float a = Mathf.Lerp( 0.0f, 1.0f, t );

				panel.alpha = a;
				arrowPanel.alpha = a;
			}

			PositionPopup();
		}
		else
		{
			// With hideSpeed 2 and a start alpha of 1, the popup reaches 0 after 0.5 seconds and
			// is then deactivated.
			float t = ( Time.time - _hideStartTime ) * hideSpeed;
			float a = Mathf.Lerp( _hidePanelStartAlpha, 0.0f, t );

			panel.alpha = a;
			arrowPanel.alpha = a;

			if( panel.alpha <= 0f )
			{
				panel.gameObject.SetActive( false );
				arrowPanel.gameObject.SetActive( false );
			}
		}
	}

	void Update()
	{
		Ray ray = _uiCam.ScreenPointToRay( Input.mousePosition );

		if( Physics.Raycast( ray, out _hit, 100f, _layerMask ) )
		{
			CubeCellWidget cell = _hit.collider.gameObject.GetComponent<CubeCellWidget>();
			bool found = false;
			if( cell != null )
				found = HandleButtonHover( cell.type );

			if( !found )
				DisplayHint( false );
		}
		else
		{
			DisplayHint( false );
		}
	}

	bool HandleButtonHover( CubeTypeID type )
	{
		// The entry and rarity are refilled only when the hit collider changes, so holding over
		// one cell does no repeated lookups.
		if( _lastCollider != _hit.collider )
		{
			_lastCollider = _hit.collider;

			FillInCubeHintInfo( cubeCatelog.TryGetCubeTypeData( type ) );

			CubeRarity rarity = cubeRecyclerData.GetCubeRarity( type );
			SetUpRarityBackground( rarity );
		}

		DisplayHint( true );
		return true;
	}
}
