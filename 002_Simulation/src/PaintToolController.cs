/*
 * Drives the paint tool's color selection. After injection it subscribes to premium-subscription
 * and color-level events and requests a palette. Framework initialization then applies that
 * palette, or reports the error if the request failed. Scroll input and picks become palette
 * indices, limited to 0–3 without premium and wrapping over 0–15 with it. Each change updates
 * ColorSelectionModel and the view and notifies listeners. The view must be set before any color
 * change, because ToolEngine() is used without a null check on most paths.
 */
using System;
using System.Runtime.CompilerServices;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class PaintToolController : IWaitForFrameworkInitialization, IComponent, IInjectionListener, IEditingInputHandler, IEditingHandler
{
	public void SetPaintToolView(Mothership.PaintToolView engine)
	{
		_toolEngine = engine;
	}

	public void SetCubePainter(DisplayCubePainter engine)
	{
		_displayCubePainter = engine;
	}

	private Mothership.PaintToolView ToolEngine() { return _toolEngine; }
	private DisplayCubePainter DisplayCubePainter() { return _displayCubePainter; }

	/// <summary>
	/// UpdateForPremium acts only while the view is active, so calling it here makes a newly
	/// activated tool reflect the current premium state.
	/// </summary>
	public void SetPaintToolActive(bool active)
	{
		ToolEngine().SetActive(active);

        UpdateForPremium(_isPremium);
	}

	public bool IsPaintToolActive()
	{
		return ToolEngine().IsActive();
	}

    void IInjectionListener.OnDependenciesInjected()
    {
		Ticker.AddTimeListener(OnSubscriptionActive);
		Ticker.AddExpiredListener(OnSubscriptionEnded);

		ColorState.AddLevelChanged(OnColorChanged);

		RequestColorPalette();
    }

    /// <summary>
    /// Assumes the palette request has already answered. On failure the error is logged, shown and
    /// cleared; otherwise _curPalette is indexed directly and must be set.
    /// </summary>
    void Svelto.Context.IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
        if (_request != null)
        {
            if (_request.exceptionThrown != null)
                UnityEngine.Debug.LogException(_request.exceptionThrown);
            else
                UnityEngine.Debug.LogException(new System.Exception("Error obtaining paint palette"));

            ErrorReporter2.ShowError(_request);
            _request = null;
        }
        else
        {
            ColorState.SetLevel(0);
            ColorState.SetStyle(_curPalette[0]);

	        if (ToolEngine() != null)
	        {
		        ToolEngine().SetCurrentPalette(_curPalette);
                // Listeners hear the initial level before the style is reapplied and the view is
                // updated.
                _colorSelectedAction((int)ColorState.GetLevel());
                ColorState.SetStyle(_curPalette[ColorState.GetLevel()]);
		        ToolEngine().SetCurrentColor(ColorState.GetLevel());
	        }
        }
    }

    /// <summary>
    /// Synchronized locks on this instance, so concurrent adds and removes cannot lose a delegate
    /// while the delegate is being combined.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddColorSelectedListener(Action<int> colorSelectionAction) { _colorSelectedAction += colorSelectionAction; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveColorSelectedListener(Action<int> colorSelectionAction) { _colorSelectedAction -= colorSelectionAction; }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddColorReselectedListener(Action<int> zeroColorSelectionAction) { _zeroColorSelectedAction += zeroColorSelectionAction; }
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveColorReselectedListener(Action<int> zeroColorSelectionAction) { _zeroColorSelectedAction -= zeroColorSelectionAction; }

	public void Unsubscribe()
	{
		Ticker.RemoveTimeListener(OnSubscriptionActive);
		Ticker.RemoveExpiredListener(OnSubscriptionEnded);

		ColorState.RemoveLevelChanged(OnColorChanged);
	}

	/// <summary>
	/// A history entry is recorded before selecting, even when the pick turns out to reselect color
	/// 0 or 3.
	/// </summary>
	public void OnColorPicked(byte colorIndex)
	{
		PaintHistory.RegisterColorChange();
		ColorSelected(colorIndex);
	}

	[Inject]
	public ColorSelectionModel ColorState { private get; set; }

	[Inject]
	public PremiumTimeManager Ticker { private get; set; }

	[Inject]
	public Svelto.ServiceLayer.IServiceRequestFactory ServiceRequestFactory { private get; set; }

	[Inject]
	public PaintHistoryService PaintHistory { private get; set; }

	[Inject]
	public EditModeService EditMode { private get; set; }

	[Inject]
	public PaintFillPropagator InputLock { private get; set; }

	/// <summary>
	/// Starting from an empty delegate means invocations never need a null check.
	/// </summary>
	private Action<int> _colorSelectedAction = delegate { };
	private Action<int> _zeroColorSelectedAction = delegate { };

    /// <summary>
    /// Runs when the model's level changes. It syncs style, view and listeners, but plays no sound
    /// and records no history.
    /// </summary>
    private void OnColorChanged(byte colorIndex)
    {
        ColorState.SetStyle(_curPalette[colorIndex]);
        ToolEngine().SetCurrentColor(colorIndex);
        _colorSelectedAction((int)colorIndex);
    }

    public void HandleEditingInput(EditingInputState axis)
	{
		// Scrolling changes the color only in paint mode, with the painter present, active and
		// enabled, and while InputLock reports that it is not running.
		if (DisplayCubePainter() && EditMode.GetCurrentMode() == EditModeService.PlacementMode.Paint && DisplayCubePainter().isActiveAndEnabled
			&& !InputLock.IsRunning())
		{
			if (axis[EditingInputAxis.ROTATE_CUBE] != 0)
				ScrollColors(axis[EditingInputAxis.ROTATE_CUBE]);
		}
	}

	/// <summary>
	/// Negative input moves up the palette and positive input moves down; for example, level 2 with
	/// direction -1 becomes 3. Zero keeps the level and still goes through ColorSelected.
	/// </summary>
	private void ScrollColors(float direction)
	{
		int currentColorIndex = ColorState.GetLevel();

		if (direction < 0)
		{
			currentColorIndex = IncrementColors(currentColorIndex);
		}
		else if (direction > 0)
		{
			currentColorIndex = DecrementColors(currentColorIndex);
		}

		ColorSelected((byte)currentColorIndex);
	}

	/// <summary>
	/// Without premium the index clamps at 3 rather than wrapping, so 3 stays at 3. With premium,
	/// 15 wraps to 0.
	/// </summary>
	private int IncrementColors(int currentColorIndex)
	{
		currentColorIndex++;
		if (!_isPremium && currentColorIndex >= 4)
			currentColorIndex = 3;
		else if (_isPremium && currentColorIndex >= 16)
			currentColorIndex = 0;
		return currentColorIndex;
	}

	/// <summary>
	/// Going below 0 wraps to 15 with premium and stays at 0 without it. There is no upper clamp
	/// here, so a level above 3 steps down by one even without premium.
	/// </summary>
	private int DecrementColors(int currentColorIndex)
	{
		currentColorIndex--;
		if (currentColorIndex < 0)
		{
			if (_isPremium)
				currentColorIndex = 15;
			else
				currentColorIndex = 0;
		}
		return currentColorIndex;
    }

	/// <summary>
	/// The argument is the premium flag passed to SetPremiumLocked, and it is applied only while
	/// the view is active.
	/// </summary>
	private void UpdateForPremium(bool isActive)
	{
		if (ToolEngine().IsActive())
		{
			ToolEngine().SetPremiumLocked(isActive);
		}
	}

	/// <summary>
	/// Choosing the current color when it is 0 or 3 fires only the reselect listeners and changes
	/// nothing else. For example, at level 3 without premium, scrolling up yields 3 again and lands
	/// here. Otherwise listeners fire before the model changes, and then the style, view and sound
	/// follow.
	/// </summary>
	private void ColorSelected(byte colorIndex)
	{
		if (colorIndex == 0 && ColorState.GetLevel() == 0 || (colorIndex == 3 && ColorState.GetLevel() == 3))
		{
			_zeroColorSelectedAction((int)colorIndex);
			return;
		}

		_colorSelectedAction((int)colorIndex);
		ColorState.SetLevel(colorIndex);
		ColorState.SetStyle(_curPalette[ColorState.GetLevel()]);
		ToolEngine().SetCurrentColor(colorIndex);
		Fabric.EventManager.Instance.PostEvent(AudioFabricEvent.Name(AudioFabricGameEvents.Color_Select));
	}

	/// <summary>
	/// The remaining time is ignored; only the premium flag matters here.
	/// </summary>
	private void OnSubscriptionActive(TimeSpan timeLeft)
	{
		_isPremium = true;

		UpdateForPremium(_isPremium);
	}

	private void OnSubscriptionEnded()
	{
		_isPremium = false;

		UpdateForPremium(_isPremium);
	}

	/// <summary>
	/// Success stores the palette, and failure stores the error so OnFrameworkInitialized can
	/// report it later.
	/// </summary>
	private void RequestColorPalette()
	{
		ColorPaletteRequest request = ServiceRequestFactory.Create<ColorPaletteRequest>();
		request.SetAnswer(new ServiceAnswer<ColorPalette>((palette) => { _curPalette = palette; },
									(errorData) => { _request = errorData; }));
		request.Execute();
	}

	private Mothership.PaintToolView _toolEngine;
	private DisplayCubePainter _displayCubePainter;

	private ColorPalette _curPalette;
	private Svelto.ServiceLayer.ServiceBehaviour _request;

	private bool _isPremium;
}
