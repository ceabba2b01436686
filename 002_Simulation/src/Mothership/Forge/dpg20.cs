/*
 * Runs the crafting shop screen. CubeForge registers itself with the presenter and passes cart,
 * total and refresh messages down its hierarchy. CubeForgeLayout lists the cubes for the current
 * category and places a clone of a template cell for each one in a grid. It rebuilds that grid
 * when the screen is enabled, when the category changes, when a PlaceholderContext arrives or when
 * the resolution changes. The add and remove buttons turn clicks and long presses into CubeRecord
 * or CubeStack messages that bubble up to the chain root. The dialogs and the cart entry widget
 * only toggle objects and fill labels.
 */
namespace Mothership.Forge
{
	internal sealed class ConfirmEmptyCartDialog : UnityEngine.MonoBehaviour
	{
		public void Show()
		{
			gameObject.SetActive( true );
		}

		public void Hide()
		{
			gameObject.SetActive( false );
		}
	}

	internal sealed class ConfirmForgeItemsDialog : UnityEngine.MonoBehaviour
	{
		public UILabel numCubesLabel;
		public UILabel totalRobitsCostLabel;

		private void Start()
		{
		}

		public void Show()
		{
			gameObject.SetActive( true );
		}

		public void Hide()
		{
			gameObject.SetActive( false );
		}

		/// <summary>
		/// Writes the count and cost labels. "N0" uses the current culture, so 12500 shows as 12,500
		/// under an English culture.
		/// </summary>
		public void UpdateLabels( uint idx, long totalRobitsCost )
		{
			numCubesLabel.text = idx.ToString();
			totalRobitsCostLabel.text = totalRobitsCost.ToString( "N0" );
		}
	}

	/// <summary>
	/// Acts as the chain root for the screen. Signals bubbled from buttons arrive here and are sent
	/// back down to the listeners beneath this object.
	/// </summary>
	internal sealed class CubeForge : UnityEngine.MonoBehaviour, Svelto.SignalChain.IChainRoot
	{
		public ScreenType screenType;

		private bool _isActive;

		[Svelto.IoC.Inject]
		internal CubeForgePresenter presenter
		{
			private get;
			set;
		}

		/// <summary>
		/// Registers with the presenter under screenType and then hides, so every screen starts
		/// hidden until the presenter shows it.
		/// </summary>
		private void Start()
		{
			presenter.AddSelectableScreen( screenType, this );
			Hide();
		}

		/// <summary>
		/// Only these five message types are passed on; anything else stops here. A new SignalChain
		/// is built on each call and broadcasts to the chain listeners below this transform.
		/// </summary>
		public void Listen( object message )
		{
			if ( message is CubeRecord || message is CubeStack || message is CartTotalMessage || message is ForgeActionHolder || message is PlaceholderContext )
			{
				var signalChain = new Svelto.SignalChain.SignalChain( transform );
				signalChain.Broadcast<object>( message );
			}
		}

		public void Show()
		{
			_isActive = true;
			gameObject.SetActive( true );
		}

		public void Hide()
		{
			_isActive = false;
			gameObject.SetActive( false );
		}

		/// <summary>
		/// Reports the flag set by Show and Hide. It does not read the GameObject's own active
		/// state.
		/// </summary>
		public bool IsActive()
		{
			return _isActive;
		}
	}

	internal sealed partial class CubeForgeLayout : UnityEngine.MonoBehaviour, Svelto.Context.IWaitForFrameworkDestruction, IInjectionListener, Svelto.SignalChain.IChainListener
	{
		private const float MIN_SCREEN_HEIGHT = 600f;

		/// <summary>
		/// Template cell that is cloned for every grid entry. The template itself is switched off
		/// after injection so it never shows.
		/// </summary>
		public UnityEngine.GameObject cubeWidget;
		public UnityEngine.GameObject panel;
		public UISlider slider;

		/// <summary>
		/// Width and height of one cell in panel units. spacing only decides how many columns fit;
		/// the real gaps are recomputed from the leftover width.
		/// </summary>
		public UnityEngine.Vector2 cubeWidgetSize;
		public float leftBorder;
		public float rightBorder;
		public float spacing;

		/// <summary>
		/// Screen size at the last rebuild. Update compares against it every frame.
		/// </summary>
		private UnityEngine.Vector2 _lastResolution;
		private UISliderPanelMover _panelMover;
		private UIPanel _panel;

		/// <summary>
		/// Guards OnEnable so it does not rebuild before the injected services are available.
		/// </summary>
		private bool _initialized = false;

		[Svelto.IoC.Inject]
		internal ConfigProvider cubeList
		{
			private get;
			set;
		}

		[Svelto.IoC.Inject]
		internal CameraRig cubeInventory
		{
			private get;
			set;
		}

		[Svelto.IoC.Inject]
		internal ICubeRarityProvider cubeForgeData
		{
			private get;
			set;
		}

		[Svelto.IoC.Inject]
		internal Svelto.Factories.IGameObjectFactory gameObjectFactory
		{
			private get;
			set;
		}

		[Svelto.IoC.Inject]
		internal CubeCategoryService currentCategory
		{
			private get;
			set;
		}

		[Svelto.IoC.Inject]
		internal CubeInventory2 forgeCart
		{
			private get;
			set;
		}

		[Svelto.IoC.Inject]
		internal CubeFilterBase cubeVisibilityChecker
		{
			private get;
			set;
		}

		/// <summary>
		/// _panel is fetched before the category is assigned because OnSelectedNewCubeCategory
		/// reads _panel.
		/// </summary>
		void IInjectionListener.OnDependenciesInjected()
		{
			currentCategory.OnNewCategorySelected += OnSelectedNewCubeCategory;

			_panelMover = panel.GetComponent<UISliderPanelMover>();
			_panel = panel.GetComponent<UIPanel>();

			cubeWidget.SetActive( false );

			currentCategory.currentCategory = CubeCategory.Chassis;
			_initialized = true;
		}

		/// <summary>
		/// Unsubscribes so the category service stops calling into this layout once the framework
		/// is torn down.
		/// </summary>
		void Svelto.Context.IWaitForFrameworkDestruction.OnFrameworkDestroyed()
		{
			currentCategory.OnNewCategorySelected -= OnSelectedNewCubeCategory;
		}

		private void OnEnable()
		{
			if ( _initialized )
			{
				UpdateCubeButtons();
			}
		}

		/// <summary>
		/// Old cells are cleared before new ones are built, so cells never pile up across rebuilds.
		/// </summary>
		private void UpdateCubeButtons()
		{
			ClearCubeButtons();
			RecreateButtons();
		}

		public void Listen( object message )
		{
			if ( message is PlaceholderContext )
			{
				UpdateCubeButtons();
			}

			if ( message is CartTotalMessage )
			{
				UpdateWidgetsOnTotalChanged();
			}
		}

		/// <summary>
		/// Worked example: screen width 1280, both borders 40, cell width 150, spacing 20. That
		/// gives 7 columns, a gap of (1200 - 1050) / 8 = 18.75 and a start offset of (1200 - 7 *
		/// 168.75) / 2 = 9.375.
		/// </summary>
		private void RecreateButtons()
		{
			int buttonsInWidth = GetButtonsInWidth();

			int xIndex = -1; // -1 start index to simplify the following logic
			int yIndex = 0;

			float xSpacingBetweenButtons = ( UnityEngine.Screen.width - leftBorder - rightBorder - ( buttonsInWidth * cubeWidgetSize.x ) ) / ( buttonsInWidth + 1 );
			float xStartLocation = ( UnityEngine.Screen.width - leftBorder - rightBorder - ( buttonsInWidth * ( cubeWidgetSize.x + xSpacingBetweenButtons ) ) ) / 2.0f;

			// A cube that is filtered out by category, has an Undefined rarity, or is neither
			// Available nor Outdated takes no grid slot.
			foreach ( CubeTypeID cubeType in cubeList.GetCubeTypeIds() )
			{
				if ( !cubeVisibilityChecker.CanDisplay( cubeType, currentCategory.currentCategory ) )
				{
					continue;
				}

				var defaultRarity = cubeForgeData.GetCubeRarity( cubeType );
				if ( defaultRarity == Loot.CubeRarity.Undefined )
				{
					continue;
				}

				var availability = cubeForgeData.GetCubeAvailability( cubeType );
				if ( availability != CubeForgeState.Available && availability != CubeForgeState.Outdated )
				{
					continue;
				}

				// The column advances only for cubes that are shown. When it reaches
				// buttonsInWidth it wraps to 0 and yIndex drops, so rows grow downward in negative
				// y.
				++xIndex;
				if ( xIndex == buttonsInWidth )
				{
					xIndex = 0;
					--yIndex;
				}

				// The vertical step reuses the horizontal gap. With a cell height of 200 and a gap
				// of 18.75, the third row (yIndex -2) sits at y = -437.5.
				var buttonPosition = new UnityEngine.Vector2( xIndex*( cubeWidgetSize.x + xSpacingBetweenButtons ) + xStartLocation, yIndex*( cubeWidgetSize.y + xSpacingBetweenButtons ) );
				CreateButton( buttonPosition, cubeType );
			}


			// The row count is |yIndex| + 1, so an empty category still counts as one row.
			UpdateSlider( System.Math.Abs( yIndex ) + 1, xSpacingBetweenButtons );

			// Stores the resolution that was laid out, so Update stops triggering rebuilds.
			_lastResolution.x = UnityEngine.Screen.width;
			_lastResolution.y = UnityEngine.Screen.height;
		}

		/// <summary>
		/// Worked example: 3 rows with height 200 and gap 18.75 give 3 * 218.75 + 9.375 = 665.625.
		/// If the clip height is 500, the mover receives only the overflow, 165.625. Content that
		/// fits keeps its full height.
		/// </summary>
		private void UpdateSlider( int numRows, float xSpacingBetweenButtons )
		{
			float panelSizeY = UnityEngine.Mathf.Abs( numRows ) * ( cubeWidgetSize.y + xSpacingBetweenButtons ) + xSpacingBetweenButtons * 0.5f;

			if ( panelSizeY > _panel.finalClipRegion.w )
			{
				panelSizeY -= _panel.finalClipRegion.w;
			}

			_panelMover.panelSize.y = panelSizeY;

			//Manually calling the update function of a UIProgressBar seems to be required to update the thumb position
			slider.ForceUpdate();
		}

		/// <summary>
		/// Floors the usable width divided by cell width plus spacing. In the example above, 1200 /
		/// 170 gives 7.
		/// </summary>
		private int GetButtonsInWidth()
		{
			float widthAvailable = UnityEngine.Screen.width - leftBorder - rightBorder;
			int buttonsInWidth = ( int )UnityEngine.Mathf.Floor( widthAvailable / ( cubeWidgetSize.x + spacing ) );
			return buttonsInWidth;
		}

		/// <summary>
		/// Builds one cell from the template, parents it under the panel and resets its scale to
		/// one after reparenting. The cell is named with its localized name. Everything else is
		/// filled in only if the clone carries a CubeCellWidget.
		/// </summary>
		private void CreateButton( UnityEngine.Vector2 buttonPosition, CubeTypeID cubeType )
		{
			CubeCellWidget cubeWidgetDataController;
			UnityEngine.GameObject newWidget;

			CubeTypeData cubeTypeData = cubeList.TryGetCubeTypeData( cubeType );
			UnityEngine.Vector3 position = new UnityEngine.Vector3( buttonPosition.x, buttonPosition.y, 0.0f );

			newWidget = gameObjectFactory.Build( cubeWidget );
			newWidget.transform.parent = panel.transform;
			newWidget.transform.localScale = UnityEngine.Vector3.one;
			newWidget.transform.localPosition = position;
			newWidget.name = StringTableBase<StringTable>.Instance.GetString( cubeTypeData.nameStrKey );
			newWidget.SetActive( true );

			cubeWidgetDataController = newWidget.GetComponent<CubeCellWidget>();

			if ( cubeWidgetDataController != null )
			{
				cubeWidgetDataController.type = cubeType;
				cubeWidgetDataController.nameLabel.text = StringTableBase<StringTable>.Instance.GetString( cubeTypeData.nameStrKey );

				// The owned count stays 0 unless the inventory reports the cube.
				uint numOwned = 0;
				if ( cubeInventory.IsOwned( cubeType ) )
				{
					numOwned = cubeInventory.GetOwnedCount ( cubeType );
				}
				uint numCubesInCart = forgeCart.GetCount( cubeWidgetDataController.type );
				cubeWidgetDataController.UpdateCountOwnedLabel( numOwned, ( int )numCubesInCart );


				var cubeRarity = cubeForgeData.GetCubeRarity( cubeType );
				// Uses the invariant culture, so the price formats the same everywhere, unlike the
				// confirm dialog's total.
				cubeWidgetDataController.robitsCostLabel.text = cubeForgeData.GetCubePrice( cubeType ).ToString( "N0", System.Globalization.CultureInfo.InvariantCulture );
				if ( cubeForgeData.GetCubeAvailability( cubeType ) == CubeForgeState.Outdated )
				{
					cubeWidgetDataController.mainOverlayButton.SetActive( true );
				}
				else
				{
					cubeWidgetDataController.mainOverlayButton.SetActive( false );
				}

				// This line only ever turns the new-cube sprite on; it never turns it off.
				if ( cubeInventory.GetNewCubeIds().Contains( cubeType.ID ) )
				{
					cubeWidgetDataController.newCubeSpriteGobj.SetActive( true );
				}
				
				cubeWidgetDataController.SetBackground( cubeRarity );

				// When localiseSprite is set, spriteName is used as a string-table key rather than
				// as the sprite name itself.
				var spriteName = string.Empty;
				if ( cubeTypeData.cubeData.localiseSprite )
				{
					spriteName = StringTableBase<StringTable>.Instance.GetString( cubeTypeData.spriteName );
				}
				else
				{
					spriteName = cubeTypeData.spriteName;
				}
				cubeWidgetDataController.cubeSprite.spriteName = spriteName;

				// The active subtract button is shown only when the cart already holds this cube.
				// Otherwise the disabled version is shown.
				if ( forgeCart.GetCount( cubeType ) > 0 )
				{
					cubeWidgetDataController.subtractButton.SetActive( true );
					cubeWidgetDataController.disabledSubtractButton.SetActive( false );
				}
				else
				{
					cubeWidgetDataController.subtractButton.SetActive( false );
					cubeWidgetDataController.disabledSubtractButton.SetActive( true );
				}
			}
		}

		/// <summary>
		/// Rebuilds as soon as the width or height differs from the values recorded at the last
		/// rebuild.
		/// </summary>
		private void Update()
		{
			if ( _lastResolution.x != UnityEngine.Screen.width || _lastResolution.y != UnityEngine.Screen.height )
			{
				UpdateCubeButtons();
			}
		}

		/// <summary>
		/// Rebuilds only while the panel is visible in the hierarchy. A hidden screen picks up the
		/// new category through OnEnable when it is shown.
		/// </summary>
		private void OnSelectedNewCubeCategory( CubeCategory category )
		{
			if ( _panel.gameObject.activeInHierarchy )
			{
				UpdateCubeButtons();
			}
		}

		private void ClearCubeButtons()
		{
			foreach ( CubeCellWidget cubeWidgetDataController in panel.GetComponentsInChildren<CubeCellWidget>( true ) )
			{
				if ( cubeWidgetDataController.gameObject != cubeWidget )
				{
					Destroy( cubeWidgetDataController.gameObject );
				}
			}
		}

		private void UpdateWidgetsOnTotalChanged()
		{
			foreach ( CubeCellWidget cubeWidgetDataController in panel.GetComponentsInChildren<CubeCellWidget>() )
			{
				uint numOwned = 0;
				if ( cubeInventory.IsOwned( cubeWidgetDataController.type ) )
				{
					numOwned = cubeInventory.GetOwnedCount ( cubeWidgetDataController.type );
				}
				uint numCubesInCart = forgeCart.GetCount( cubeWidgetDataController.type );
				cubeWidgetDataController.UpdateCountOwnedLabel( numOwned, ( int )numCubesInCart );
				cubeWidgetDataController.subtractButton.SetActive( numCubesInCart > 0 );
				cubeWidgetDataController.disabledSubtractButton.SetActive( numCubesInCart == 0 );
			}
		}
	}

	/// <summary>
	/// Sits on a child of either a shop cell or a cart entry. It reads the cube type from whichever
	/// of the two its parent carries.
	/// </summary>
	internal sealed class ForgeAddOrRemoveItemButton : UnityEngine.MonoBehaviour
	{
		public bool isAddButton;

		// Only one of these should be set. The other will be null. 
		private CubeCellWidget _forgeCubeButtonData;
		private ForgeCartCubeWidget _cartWidget;

		private Svelto.SignalChain.BubbleSignal<Svelto.SignalChain.IChainRoot> _bubbleSignal;

		//Automatic count control
		private float _referenceHoldingMouseTime;
		private bool _cubesWereAddedOrRemovedDueToHolding;
		private bool _isHoldingButton;
		private int _iterationCounter;

		public float timeBeforeAutomaticallyChangingCount = 1.0f;
		//Starting time between each change in cube count. This time will progressively decrease until it reaches smallestTimeBetweenCountChanges
		public float initialTimeBetweenCountChanges = 1.0f;
		public float smallestTimeBetweenCountChanges = 0.05f;

		/// <summary>
		/// Treats disabling as a release, so repeat-while-held stops and does not resume when the
		/// button is shown again.
		/// </summary>
		public void OnDisable()
		{
			OnPress( false );
		}

		private void Start()
		{
			_isHoldingButton = false;
			_referenceHoldingMouseTime = 0.0f;
			_cubesWereAddedOrRemovedDueToHolding = false;
			_iterationCounter = 0;

			_forgeCubeButtonData = transform.parent.gameObject.GetComponent<CubeCellWidget>();
			_cartWidget = transform.parent.gameObject.GetComponent<ForgeCartCubeWidget>();
			_bubbleSignal = new Svelto.SignalChain.BubbleSignal<Svelto.SignalChain.IChainRoot>( transform );
		}

		/// <summary>
		/// Timeline with the defaults (1, 1, 0.05) and a press at t=0: the first change happens
		/// after t=1. The second branch then waits 1s, followed by 0.9s, 0.8s and so on. From the
		/// tenth change onward the decrease is capped at 0.95, so changes come every 0.05s. Changes
		/// can only fire on frames.
		/// </summary>
		public void Update()
		{
			if ( _isHoldingButton )
			{
				if ( UnityEngine.Time.time > _referenceHoldingMouseTime + timeBeforeAutomaticallyChangingCount && _iterationCounter == 0)
				{
					_cubesWereAddedOrRemovedDueToHolding = true;
					//Reset current time and count to 10 if the modifier key is held, 1 otherwise
					_referenceHoldingMouseTime = UnityEngine.Time.time;

					uint countToAddOrSubtract = 1;
					if ( InputSystem.GetInstance().GetButton( "isShiftCrtlKeyHeld" ) )
					{ 
						countToAddOrSubtract = 10;
					}
					DispatchAddOrRemoveMessage( countToAddOrSubtract, isAddButton );

					_iterationCounter++;
				}

				// This branch cannot fire in the same frame as the first one, because that branch
				// has just moved the reference time to now.
				if ( UnityEngine.Time.time > _referenceHoldingMouseTime + initialTimeBetweenCountChanges && _iterationCounter > 0)
				{
					float decreaseFactor = (_iterationCounter)/10.0f; //Find the number of times we've triggered this, divide by ten because we want some time to pass before changing speed
					if (decreaseFactor > initialTimeBetweenCountChanges - smallestTimeBetweenCountChanges)
					{
						decreaseFactor = initialTimeBetweenCountChanges - smallestTimeBetweenCountChanges; //Set a minimum time.
					}
					_referenceHoldingMouseTime = UnityEngine.Time.time - decreaseFactor; //The decrease factor is there to increase the holding speed over time

					uint countToAddOrSubtract = 1;
					if ( InputSystem.GetInstance().GetButton( "isShiftCrtlKeyHeld" ) )
					{ 
						countToAddOrSubtract = 10;
					}
					DispatchAddOrRemoveMessage( countToAddOrSubtract, isAddButton );

					_iterationCounter++;
				}		
			}
		}

		/// <summary>
		/// Pressing resets the counter, so every new hold waits the full delay again.
		/// </summary>
		public void OnPress( bool isPresssed )
		{
			if ( isPresssed )
			{
				//Reset time reference and count state
				_cubesWereAddedOrRemovedDueToHolding = false;
				_referenceHoldingMouseTime = UnityEngine.Time.time;
				_isHoldingButton = true;
				_iterationCounter = 0;
			}
			
			if ( !isPresssed )
			{
				_isHoldingButton = false;
			}
		}

		/// <summary>
		/// A click adds or removes one batch of 1, or 10 with the modifier held, unless the flag
		/// shows that holding has already changed the count.
		/// </summary>
		public void OnClick()
		{
			if ( !_cubesWereAddedOrRemovedDueToHolding )
			{
				uint countToAddOrSubtract = 1;
				if ( InputSystem.GetInstance().GetButton( "isShiftCrtlKeyHeld" ) )
				{
					countToAddOrSubtract = 10;
				}
				DispatchAddOrRemoveMessage( countToAddOrSubtract, isAddButton );
			}
		}

		/// <summary>
		/// Adding sends a CubeRecord with the count in Revision; removing sends a CubeStack with
		/// the count in Amount. If both parent widgets were present, the cart widget's type would
		/// win because it is assigned last. CubeForge.Listen accepts both types and passes them
		/// back down.
		/// </summary>
		private void DispatchAddOrRemoveMessage( uint countToAddOrSubtract, bool isAddButton )
		{
			if ( isAddButton )
			{
				var message = new CubeRecord();
				message.Revision = countToAddOrSubtract;

				if ( _forgeCubeButtonData != null )
				{
					message.CubeType = _forgeCubeButtonData.type;
				}
				if ( _cartWidget != null )
				{
					message.CubeType = _cartWidget.type;
				}

				_bubbleSignal.Dispatch<CubeRecord>( message );
			}
			else
			{
				var message = new CubeStack();
				message.Amount = countToAddOrSubtract;

				if ( _forgeCubeButtonData != null )
				{
					message.CubeType = _forgeCubeButtonData.type;
				}
				if ( _cartWidget != null )
				{
					message.CubeType = _cartWidget.type;
				}

				_bubbleSignal.Dispatch<CubeStack>( message );
			}
		}
	}

	internal sealed class ForgeCartCubeWidget : UnityEngine.MonoBehaviour
	{
		public CubeTypeID type;

		public UISprite cubeSprite;
		public UILabel cubeTotal;
		public UILabel robitsCost;
		public UILabel cubeName;
		public UnityEngine.GameObject[] rarityBackgrounds;

		/// <summary>
		/// Turns every background off, then turns on the one whose index equals the rarity's
		/// integer value. The array order must therefore follow the enum, and a value past the end
		/// of the array throws IndexOutOfRangeException.
		/// </summary>
		public void SetBackgroundRarity( Loot.CubeRarity rarity )
		{
			for ( int i = 0; i < rarityBackgrounds.Length; i++ )
			{
				rarityBackgrounds[i].SetActive( false );
			}

			rarityBackgrounds[( int )rarity].SetActive( true );
		}
	}

}
