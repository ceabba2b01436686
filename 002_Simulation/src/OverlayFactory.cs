/*
 * Creates the confirm popup. In a Steam session with the Steam overlay enabled it uses
 * SteamOverlayService; otherwise it builds a game object and wraps it in a ConfirmPopupView. In
 * both cases the container injects the popup's dependencies before it is returned.
 */
using Steamworks;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

internal sealed class OverlayFactory
{
    [Inject]
    internal IMonoBehaviourFactory MonoBehaviourFactory { private get; set; }
     
    [Inject] 
    internal IGameObjectFactory GameObjectFactory { private get; set; }
    
    [Inject]
    internal IContainer Container { private get; set; }    
    
    public ConfirmPopup CreateOverlay()
    {
        ConfirmPopup ui;
        
        // The && short-circuits, so SteamUtils is queried only in a Steam session.
        if (IAuthenticationState.GetInstance().IsSteamSession() && SteamUtils.IsOverlayEnabled())
        {
            ui = new SteamOverlayService();
        }
        else
        {
            GameObject rewardUIGO = GameObjectFactory.Build(ObfuscatedStrings.GetString(1517043053));
            
            ui = new ConfirmPopupView(rewardUIGO);
        }

        Container.Inject(ui);
        
        return ui;
    }
}
