/// <summary>
/// Exposes the garage as a GUI screen that hands enabling, showing, hiding and the active check to
/// the injected profileStore, and adds listener notification around Show and Hide. Shown or hidden
/// listeners run only when the store's call reports success, so they never hear of a transition
/// that did not happen. profileStore must be injected before SetScreenEnabled, Show or Hide are
/// called, while IsActive returns false without it. The remaining getters return fixed answers: a
/// non-full-screen layer with a background, a full-screen top bar and GUI-only shortcuts.
/// </summary>
internal sealed class GarageScreen : Svelto.ES.Legacy.IComponent, IGuiScreenView
{
    private System.Action _onShown;

    private System.Action _onHidden;

    private ProfileStore _profileStore;

    public GarageScreen()
    {
        // Both events start as empty delegates, so Show and Hide can invoke them with no null
        // check even when no listener was ever added.
        this._onShown = delegate ()
        {
        };
        this._onHidden = delegate ()
        {
        };
    }

    /// <summary>
    /// Synchronized takes the instance lock for each add and remove, so two threads cannot
    /// overwrite each other's change to the delegate chain. Removing an action that was never added
    /// leaves the chain as it was.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddShownListener(System.Action action)
    {
        this._onShown = (System.Action)System.Delegate.Combine(this._onShown, action);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveShownListener(System.Action action)
    {
        this._onShown = (System.Action)System.Delegate.Remove(this._onShown, action);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void AddHiddenListener(System.Action action)
    {
        this._onHidden = (System.Action)System.Delegate.Combine(this._onHidden, action);
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
    public void RemoveHiddenListener(System.Action action)
    {
        this._onHidden = (System.Action)System.Delegate.Remove(this._onHidden, action);
    }

    [Svelto.IoC.Inject]
    internal ProfileStore profileStore
    {
        private get
        {
            return this._profileStore;
        }
        set
        {
            this._profileStore = value;
        }
    }

    [System.Runtime.CompilerServices.SpecialName]
    public GuiScreens GetScreenType()
    {
        return GuiScreens.Garage;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.FullScreenInterface;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.OnlyGUINoSwitching;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool IsFullScreen()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool HasBackground()
    {
        return true;
    }

    public void SetScreenEnabled(bool value)
    {
        this.profileStore.fsg(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool __n40a8c0160dc6db42a9dd2f70()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ScreenLayer GetLayer()
    {
        return ScreenLayer.jry;
    }

    public ScreenOpenResult Show()
    {
        ScreenOpenResult result = this.profileStore.fse();
        // Only the jwr result fires the shown listeners. Any other result goes back to the caller
        // without notification.
        if (result == ScreenOpenResult.jwr)
        {
            this._onShown();
        }
        return result;
    }

    public bool Hide()
    {
        bool num = this.profileStore.fsf();
        if (num)
        {
            this._onHidden();
        }
        return num;
    }

    public bool IsActive()
    {
        return this.profileStore != null && this.profileStore.fsr();
    }
}
