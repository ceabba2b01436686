internal sealed class GarageScreen : Svelto.ES.Legacy.IComponent, IGuiScreenView
{
    private System.Action _onShown;

    private System.Action _onHidden;

    private ProfileStore _profileStore;

    public GarageScreen()
    {
        this._onShown = delegate ()
        {
        };
        this._onHidden = delegate ()
        {
        };
    }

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
    public GuiScreens __n2860d2376d879c65f2143adc()
    {
        return GuiScreens.Garage;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public TopBarStyle __n846da924eda2ad31b234bcc0()
    {
        return TopBarStyle.FullScreenInterface;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ShortCutMode __n6f1c2c374555324581645cba()
    {
        return ShortCutMode.OnlyGUINoSwitching;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool __n5a334a07dde07290adfaf436()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool __n9d4d3bd0985350aedeeac81e()
    {
        return true;
    }

    public void __n1c1278dd4ca5acd27dca26be(bool value)
    {
        this.profileStore.fsg(value);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public bool __n40a8c0160dc6db42a9dd2f70()
    {
        return false;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public ScreenLayer __nc4cd1be69b984d0d0ebee02e()
    {
        return ScreenLayer.jry;
    }

    public ScreenOpenResult __n3dfdacb0feea44daec98062e()
    {
        ScreenOpenResult result = this.profileStore.fse();
        if (result == ScreenOpenResult.jwr)
        {
            this._onShown();
        }
        return result;
    }

    public bool __nb562a117a93866964fda876b()
    {
        bool num = this.profileStore.fsf();
        if (num)
        {
            this._onHidden();
        }
        return num;
    }

    public bool __n2a1eaffef232efeaee1f63b5()
    {
        return this.profileStore != null && this.profileStore.fsr();
    }

    GuiScreens IGuiScreenView.GetScreenType() { return __n2860d2376d879c65f2143adc(); }
    TopBarStyle IGuiScreenView.GetTopBarStyle() { return __n846da924eda2ad31b234bcc0(); }
    ShortCutMode IGuiScreenView.GetShortCutMode() { return __n6f1c2c374555324581645cba(); }
    bool IGuiScreenView.IsFullScreen() { return __n5a334a07dde07290adfaf436(); }
    bool IGuiScreenView.HasBackground() { return __n9d4d3bd0985350aedeeac81e(); }
    ScreenLayer IGuiScreenView.GetLayer() { return __nc4cd1be69b984d0d0ebee02e(); }
    ScreenOpenResult IGuiScreenView.Show() { return __n3dfdacb0feea44daec98062e(); }
    bool IGuiScreenView.Hide() { return __nb562a117a93866964fda876b(); }
    bool IGuiScreenView.IsActive() { return __n2a1eaffef232efeaee1f63b5(); }
}
