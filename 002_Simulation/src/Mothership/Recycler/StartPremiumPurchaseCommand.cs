using Svelto.Command;
using Svelto.IoC;

namespace Mothership.Recycler
{
    internal sealed class StartPremiumPurchaseCommand : ICommand
    {
        [Inject]
        internal EditingInputPromptHandler buyItemsController { private get; set; }

        public void Execute()
        {
            buyItemsController.OpenPurchaseFlow(ObfuscatedStrings.GetString(1517033457));
        }
    }
}
