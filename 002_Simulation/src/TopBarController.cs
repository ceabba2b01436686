/*
 * Top-bar screen controller that forwards show, hide and style changes to the top bar and
 * build-mode bar views set from outside. It raises show and hide callbacks to registered
 * listeners. SetTopBar and SetBuildMode must be called before Show, Hide or SetDisplayStyle use
 * those views.
 */
using Svelto.ES.Legacy;
using System;
using Mothership;


internal class TopBarController : IComponent, IGuiScreenView, IRoboGuiComponent, ITopBar
{
    protected TopBar topBar;
    protected TopBarBuildMode buildModeBar;
    /// <summary>
    /// Listener chain for show events; it always holds the static no-op handler added in the
    /// constructor.
    /// </summary>
    Action OnVisiable;
    Action OnHidden;

    public TopBarController()
    {
        // The no-op handlers keep both delegates non-null, so Show and Hide can invoke them even
        // with no listeners or after every added listener is removed.
        OnVisiable += Snub_OnVisible;
        OnHidden += Snub_OnHidden;
    }

    public void AddShowListener(Action listener)
    {
        OnVisiable += listener;
    }

    public void RemoveShowListener(Action listener)
    {
        OnVisiable -= listener;
    }

    public void AddHideListener(Action listener)
    {
        OnHidden += listener;
    }

    public void RemoveHideListener(Action listener)
    {
        OnHidden -= listener;
    }

    public GuiScreens GetScreenType()
    {
        return GuiScreens.TopBar;
    }

    public TopBarStyle GetTopBarStyle()
    {
        return TopBarStyle.Default;
    }

    public ShortCutMode GetShortCutMode()
    {
        return ShortCutMode.AllShortCuts;
    }

    public bool GetDisplayMouse()
    {
        return true;
    }

    public bool GetShowHowToPlayButton()
    {
        return false;
    }

    public void SetInteractable(bool interactable)
    {
    }

    public bool IsOverlay()
    {
        return false;
    }

    public ScreenLayer GetLayer()
    {
        return ScreenLayer.Default;
    }
    
    /// <summary>
    /// Shows the bar before notifying listeners, and always reports success.
    /// </summary>
    public virtual ScreenOpenResult Show()
    {
        topBar.Show();
        OnVisiable();
        return ScreenOpenResult.Success;
    }
    
    public virtual void Refresh()
    {
    }


    public void SetBuildMode (TopBarBuildMode _tBar)
    {
        buildModeBar = _tBar;
    }

    public void SetTopBar (TopBar _tBar)
    {
        topBar = _tBar;
    }

    /// <summary>
    /// Hides the bar, notifies the hide listeners, and always returns true.
    /// </summary>
    public bool Hide()
    {
        topBar.Hide();
        OnHidden();
        return true;
    }

    /// <summary>
    /// Returns false until SetTopBar has supplied a bar.
    /// </summary>
    public bool IsActive ()
    {
        if(topBar == null)
        {
            return false;
        }
        
        return topBar.IsActive();
    }

    /// <summary>
    /// BuildMode shows only the build-mode bar and leaves the top bar's style untouched. Any other
    /// style hides the build-mode bar and passes the style to the top bar.
    /// </summary>
    public void SetDisplayStyle(TopBarStyle style)
    {
        if(style == TopBarStyle.BuildMode)
        {
            buildModeBar.Show();
            return;
        }
        else
        {
            buildModeBar.Hide();
            topBar.SetDisplayStyle(style);
        }
    }

    static void Snub_OnVisible(){}
    static void Snub_OnHidden(){}


}
