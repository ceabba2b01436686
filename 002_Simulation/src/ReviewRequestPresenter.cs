/*
 * Decides when to show a review popup and handles its answer. After injection it sends two
 * requests: one stores a target value, the other an enabled flag. TryOpenReviewPopup opens the
 * generic popup only in a Steam session, only when the flag is set and only when the game state
 * value equals the target. ShowReview and HideReview pair the view's Show and Hide with
 * subscribing and unsubscribing the click handler, and SetView must run before either.
 */
using Steamworks;
using Svelto.IoC;
using Svelto.ServiceLayer;
using UnityEngine;

sealed class ReviewRequestPresenter : IInjectionListener
{
    /// <summary>
    /// Target compared with GameState.GetValue(). It stays 0 until HandleReviewStatusResponse sets
    /// it.
    /// </summary>
    uint reviewRequestLastTargetFrame;
    /// <summary>
    /// False until the status request answers, so the popup cannot open before then.
    /// </summary>
    bool reviewRequestIsEnabled;
    Mothership.ReviewRequestView _reviewView;
    bool _viewIsActive;
    GameStateService _gameState;
    IServiceRequestFactory _requestFactory;
    GameSessionState _popupService;

    void IInjectionListener.OnDependenciesInjected()
    {
        SetupReviewRequestIsEnabled();
    }

    [Inject]
    public GameStateService GameState { private get { return _gameState; } set { _gameState = value; } }

    [Inject]
    internal IServiceRequestFactory RequestFactory { private get { return _requestFactory; } set { _requestFactory = value; } }

    [Inject]
    internal GameSessionState PopupService { get { return _popupService; } set { _popupService = value; } }

    public bool TryOpenReviewPopup()
    {
        if (!IAuthenticationState.GetInstance().IsSteamSession())
        {
            return false;
        }

        // Example: with the flag set and a target of 5, the popup opens only while GetValue()
        // returns exactly 5.
        if (reviewRequestIsEnabled && GameState.GetValue() == reviewRequestLastTargetFrame)
        {
            PopupService.ShowScreen(GuiScreens.GenericPopUp);
            return true;
        }

        return false;
    }

    public bool IsShown()
    {
        return _viewIsActive;
    }

    void SetupReviewRequestIsEnabled()
    {
        // Both requests are executed together. Each handler sets only its own field, so the order
        // in which the answers arrive does not matter.
        var reviewStateRequest = RequestFactory.Create<RadiusRequest>();
        reviewStateRequest.SetAnswer(new ServiceAnswer<TimedEventInfo>(HandleReviewStatusResponse));

        var getReviewLinkRequest = RequestFactory.Create<ReviewStatusRequest>();
        getReviewLinkRequest.SetAnswer(new ServiceAnswer<UserReviewStatus>(
                                           (UserReviewStatus response) =>
                                           {
                                               reviewRequestIsEnabled = response.ubb;
                                           }));

        getReviewLinkRequest.Execute();
        reviewStateRequest.Execute();
    }

    internal void SetView(Mothership.ReviewRequestView view)
    {
        _reviewView = view;
    }

    /// <summary>
    /// Confirm opens the review page, in the Steam overlay when the session is Steam and the
    /// overlay is enabled, otherwise through Application.OpenURL, and then logs the on flag. Any
    /// other button logs the off flag. In both cases the current popup screen is closed.
    /// </summary>
    void HandleYesButtonPressed(ButtonType type)
    {
        if (type == ButtonType.Confirm)
        {
            if (IAuthenticationState.GetInstance().IsSteamSession() && SteamUtils.IsOverlayEnabled())
            {
                SteamFriends.ActivateGameOverlayToWebPage(ObfuscatedStrings.GetString(1517044217));
            }else{
                Application.OpenURL(ObfuscatedStrings.GetString(1517044217));
            }
            Telemetry.LogFlagOn();
        }
        else
        {
            Telemetry.LogFlagOff();
        }

        PopupService.CloseCurrentScreen(true);
    }

    public void ShowReview()
    {
        _reviewView.Show();
        // Each ShowReview adds one subscription and each HideReview removes one, so the two calls
        // are meant to alternate.
        _reviewView.onClick += HandleYesButtonPressed;
        _viewIsActive = true;
    }

    public void HideReview()
    {
        _reviewView.Hide();
        _reviewView.onClick -= HandleYesButtonPressed;
        _viewIsActive = false;
    }

    void HandleReviewStatusResponse(TimedEventInfo getReviewStateResponse)
    {
        reviewRequestLastTargetFrame = getReviewStateResponse.Cost;
    }
}
