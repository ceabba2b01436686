/*
 * Presents the bundle award dialog as a GUI screen. The screen system drives it through Show, Hide
 * and the IGuiScreenView queries. The dialog is built lazily from a game object the first time
 * Show or ShowBundles finds none bound, or BindDialog attaches an existing one and wires its
 * Submit button to open the Garage screen. Shown listeners run after every display. When the
 * framework is destroyed, the dialog reference is dropped so the next Show builds a fresh one.
 */
using System;
using System.Runtime.CompilerServices;
using Mothership;
using Svelto.Context;
using Svelto.ES.Legacy;
using Svelto.Factories;
using Svelto.IoC;

internal sealed class BundleAwardPresenter : IWaitForFrameworkDestruction, IWaitForFrameworkInitialization, IComponent, IGuiScreenView
{
    public BundleAwardDialog Dialog;

    /// <summary>
    /// Starts as an empty lambda so Show can raise it without a null check, even after every
    /// listener has been removed.
    /// </summary>
    Action _shownEvent = () => { };

    /// <summary>
    /// Synchronized locks on the instance, so concurrent add and remove calls cannot lose an update
    /// to the delegate chain.
    /// </summary>
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void AddShownListener(Action action)
    {
        _shownEvent += action;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void RemoveShownListener(Action action)
    {
        _shownEvent -= action;
    }

    GuiScreens IGuiScreenView.GetScreenType()
    {
        return GuiScreens.BundleAwardDialog;
    }

    TopBarStyle IGuiScreenView.GetTopBarStyle()
    {
        return TopBarStyle.TimerHidden;
    }

    ShortCutMode IGuiScreenView.GetShortCutMode()
    {
        return ShortCutMode.OnlyEsc;
    }

    bool IGuiScreenView.IsFullScreen()
    {
        return false;
    }

    bool IGuiScreenView.HasBackground()
    {
        return false;
    }

    void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
    {
        Dialog = null;
    }

    ScreenOpenResult IGuiScreenView.Show()
    {
        if (Dialog == null)
        {
            // Lazy creation: the game object is built through the injected factory only when no
            // dialog is bound yet, so a dialog from BindDialog is reused.
            Dialog = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517032483)).GetComponent<BundleAwardDialog>();
        }

        Dialog.Show();
        // Listeners run after Dialog.Show, so they see the dialog already displayed.
        _shownEvent();

        return ScreenOpenResult.Normal;
    }

    void IWaitForFrameworkInitialization.OnFrameworkInitialized()
    {
    }

    public bool IsLocked()
    {
        return false;
    }

    [Inject]
    internal IGameObjectFactory GameObjectFactory { private get; set; }

    [Inject]
    internal GameSessionState ScreenNavigator { private get; set; }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Default;
    }

    public bool Hide()
    {
        Dialog.Hide();
        return true;
    }

    public void SetInteractable(bool interactable)
    {
    }

    public bool IsActive()
    {
        // A presenter that was never shown, or whose dialog was cleared on framework destruction,
        // reports inactive. Otherwise the dialog component's enabled flag decides.
        if (Dialog == null)
        {
            return false;
        }

        return Dialog.enabled;
    }

    public void BindDialog(BundleAwardDialog dialog)
    {
        Dialog = dialog;
        // Pressing Submit asks the injected navigator for the Garage screen rather than closing
        // the dialog directly.
        dialog.Submit.onClick.Add(new EventDelegate(() => ScreenNavigator.ShowScreen(GuiScreens.Garage)));
    }

    public void ShowBundles(string bundles)
    {
        if (Dialog == null)
        {
            Dialog = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517032483)).GetComponent<BundleAwardDialog>();
        }

        // The dialog is hidden first and then its Bundles text is set, so a later Show displays it
        // with the new text.
        Hide();
        Dialog.Bundles.text = bundles;
    }
}
