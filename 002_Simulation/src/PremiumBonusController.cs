using System;
using System.Globalization;
using Mothership.Recycler;
using Svelto.Context;
using Svelto.IoC;
using Svelto.ServiceLayer;

internal sealed class PremiumBonusController : IWaitForFrameworkDestruction, IInjectionListener, IGuiScreenView
{
    private CubeRecycler m_currentRecycler;
    private ICubeDataSource m_premiumNotifier;
    private IServiceRequestFactory m_serviceRequests;
    private PremiumTimeObserver m_timeTicker;
    private PremiumExpiredObserver m_frameNotifier;
    private LoadingIndicator m_loadingOverlay;
    private CubeRecycler[] m_recyclers = new CubeRecycler[2];

    public PremiumBonusController()
    {
    }

    [Inject]
    internal ICubeDataSource PremiumNotifier
    {
      private get
      {
        return this.m_premiumNotifier;
      }
      set
      {
        this.m_premiumNotifier = value;
      }
    }
    [Inject]
    internal IServiceRequestFactory ServiceRequests
    {
      private get
      {
        return this.m_serviceRequests;
      }
      set
      {
        this.m_serviceRequests = value;
      }
    }
    [Inject]
    internal PremiumTimeObserver TimeTicker
    {
      private get
      {
        return this.m_timeTicker;
      }
      set
      {
        this.m_timeTicker = value;
      }
    }
    [Inject]
    internal PremiumExpiredObserver FrameNotifier
    {
      private get
      {
        return this.m_frameNotifier;
      }
      set
      {
        this.m_frameNotifier = value;
      }
    }
    [Inject]
    internal LoadingIndicator LoadingOverlay
    {
      private get
      {
        return this.m_loadingOverlay;
      }
      set
      {
        this.m_loadingOverlay = value;
      }
    }

    [Inject]
    internal GameSessionState ScreenStateProvider { private get; set; }

    public void OnDependenciesInjected()
    {
      this.TimeTicker.AddListener(new Action<TimeSpan>(this.OnPremiumPurchased));
      this.FrameNotifier.AddListener(new Action(this.OnPremiumExpired));
    }

    public void OnFrameworkDestroyed()
    {
      this.TimeTicker.RemoveListener(new Action<TimeSpan>(this.OnPremiumPurchased));
      this.FrameNotifier.RemoveListener(new Action(this.OnPremiumExpired));
    }

    internal void ShowScreen(ScreenType screenType)
    {
      this.m_currentRecycler = this.m_recyclers[(int) screenType];
      this.LoadingOverlay.ShowLoadingScreen(ObfuscatedStrings.GetString(1517043361), false);
      this.ServiceRequests.Create<ScaleRequest>().SetAnswer(new ServiceAnswer<float>(
        (float bonus) =>
        {
          string bonusText = bonus.ToString((IFormatProvider) CultureInfo.CurrentCulture);
          this.m_currentRecycler.PremiumBonusButtonLabel.text = Localization.Get(ObfuscatedStrings.GetString(1517043340)).Replace(ObfuscatedStrings.GetString(1517043312), bonusText);
          this.m_currentRecycler.PremiumBonusActiveLabel.text = Localization.Get(ObfuscatedStrings.GetString(1517043299)).Replace(ObfuscatedStrings.GetString(1517043312), bonusText);
          this.ServiceRequests.Create<PremiumStatusRequest>().SetAnswer(new ServiceAnswer<TimedLock>(new Action<TimedLock>(this.OnPremiumStatus), new Action<ServiceBehaviour>(OnPremiumStatusFailed))).Execute();
        },
        (ServiceBehaviour behaviour) =>
        {
          this.LoadingOverlay.HideLoadingScreen(ObfuscatedStrings.GetString(1517043361));
          ErrorReporter2.ShowError(behaviour);
        })).Execute();
      this.m_currentRecycler.Show();
    }

    private void OnPremiumStatus(TimedLock status)
    {
      this.LoadingOverlay.HideLoadingScreen(ObfuscatedStrings.GetString(1517043361));
      this.UpdatePremium(status.IsActive());
    }

    private void OnPremiumPurchased(TimeSpan duration)
    {
      if (this.m_currentRecycler != null)
      {
        this.PremiumNotifier.SubscribeChanged(new Action(this.m_currentRecycler.PremiumChanged));
        this.UpdatePremium(true);
      }
      else
      {
        this.PremiumNotifier.SubscribeChanged(null);
      }
    }

    private void OnPremiumExpired()
    {
      if (this.m_currentRecycler != null)
      {
        this.PremiumNotifier.SubscribeChanged(new Action(this.m_currentRecycler.PremiumChanged));
        this.UpdatePremium(false);
      }
      else
      {
        this.PremiumNotifier.SubscribeChanged(null);
      }
    }

    private void UpdatePremium(bool hasPremium)
    {
      if (this.m_currentRecycler != null)
      {
        this.m_currentRecycler.GetPremiumGameObject.SetActive(!hasPremium);
        this.m_currentRecycler.HasPremiumGameObject.SetActive(hasPremium);
      }
    }

    private static void OnPremiumStatusFailed(ServiceBehaviour behaviour)
    {
      ErrorReporter.Report(ObfuscatedStrings.GetString(1517043260), behaviour.exceptionThrown.ToString(), null, null);
    }

    internal void HideScreen()
    {
      this.m_currentRecycler.Hide();
      this.m_currentRecycler = null;
    }

    public bool IsActive()
    {
      if (this.m_currentRecycler != null)
        return this.m_currentRecycler.IsActive();
      return false;
    }

    internal void RegisterRecycler(ScreenType screenType, CubeRecycler recycler)
    {
      this.m_recyclers[(int) screenType] = recycler;
    }

    GuiScreens IGuiScreenView.GetScreenType() { return GuiScreens.RecyclerScreen; }
    TopBarStyle IGuiScreenView.GetTopBarStyle() { return TopBarStyle.FullScreenInterface; }
    ShortCutMode IGuiScreenView.GetShortCutMode() { return ShortCutMode.OnlyGUINoSwitching; }
    ScreenLayer IGuiScreenView.GetLayer() { return ScreenLayer.Default; }

    ScreenOpenResult IGuiScreenView.Show()
    {
      this.ShowScreen(this.ScreenStateProvider.IsInGarage() ? ScreenType.LibraryStandard : ScreenType.LibraryPrestige);
      return ScreenOpenResult.Opened;
    }

    bool IGuiScreenView.Hide()
    {
      this.HideScreen();
      return true;
    }
}
