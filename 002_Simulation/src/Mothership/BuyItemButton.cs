/*
 * Listens on the signal chain for button messages and opens the matching purchase flow, for a
 * crate or for premium, through the injected handler.
 */
namespace Mothership
{
    using Svelto.IoC;
    using UnityEngine;
    internal sealed class BuyItemButton : UnityEngine.MonoBehaviour, Svelto.SignalChain.IChainListener
    {
        private EditingInputPromptHandler _buyItemsController;
        [Inject] internal EditingInputPromptHandler buyItemsController { get { return _buyItemsController; } set { _buyItemsController = value; } }
        void Svelto.SignalChain.IChainListener.Listen(object message)
        {
            // Messages that are not a ButtonType are ignored. So are ButtonType values other than
            // the two purchase cases.
            if (message is ButtonType)
            {
                ButtonType buttonType = (ButtonType)message;
                switch (buttonType)
                {
                    // Only the crate path logs a telemetry event before opening the flow.
                    case ButtonType.PurchaseCrate: Telemetry.LogBareC(); buyItemsController.OpenPurchaseFlow(ObfuscatedStrings.GetString(1517032459)); break;
                    case ButtonType.PurchasePremium: buyItemsController.OpenPurchaseFlow(ObfuscatedStrings.GetString(1517033457)); break;
                }
            }
        }
    }
}
