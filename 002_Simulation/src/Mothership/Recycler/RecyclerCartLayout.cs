/*
 * Displays the recycler cart: per-rarity currency and rating totals, a highlight animation for
 * each rarity, and the confirm-recycle, confirm-empty and below-starting-cubes dialogs. The
 * dialogs open from callbacks registered on the injected RecyclerCart. RecyclerCartListener drives
 * the totals and closes the dialogs after confirmation.
 */
using System.Globalization;
using Mothership.Forge;
using Svelto.Context;
using Svelto.Factories;
using Svelto.IoC;
using UnityEngine;

namespace Mothership.Recycler
{
    internal sealed class RecyclerCartLayout:MonoBehaviour, IWaitForFrameworkDestruction, IInjectionListener
    {
        #region DependencyInjection
        [Inject]
        internal CubeInventory3 recyclerCart { private get; set; }

        [Inject]
        internal CubeCatalog cubeList { private get; set; }

        [Inject]
        internal IGameObjectFactory gameObjectFactory { private get; set; }

        [Inject]
        internal ICubeDataSource cubeRecyclerData { private get; set; }
        #endregion

        #region IInjectionListener
        void IInjectionListener.OnDependenciesInjected()
        {
            // The count callback receives the cube count and total for the confirm dialog. The
            // empty callback opens the empty-cart confirmation, the insufficient callback opens
            // the below-starting-cubes info dialog, and the refresh callback hides every dialog.
            recyclerCart.AddCountListener(OnRequiresConfirmationShowDialog);
            recyclerCart.AddEmptyListener(OnRequiresConfirmEmptyCartDialog);
            recyclerCart.AddInsufficientListener(ShowRecyclingBelowStartingCubesDialog);
            recyclerCart.AddRefreshListener(HideAllDialogs);
        }

        /// <summary>
        /// Removes the count, empty, insufficient and refresh callbacks registered above.
        /// </summary>
        void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
        {
            recyclerCart.RemoveCountListener(OnRequiresConfirmationShowDialog);
            recyclerCart.RemoveEmptyListener(OnRequiresConfirmEmptyCartDialog);
            recyclerCart.RemoveInsufficientListener(ShowRecyclingBelowStartingCubesDialog);
            recyclerCart.RemoveRefreshListener(HideAllDialogs);
        }
        #endregion

        public UILabel[] rarityRobitTotals;
        public UILabel[] rarityCPUTotals;

        public string[] animationNames;
        public Animation highlightAnimation;

        public ConfirmRecycleItemsDialog confirmRecycleItemsDialog;
        public ConfirmEmptyCartDialog confirmEmptyCartDialog;
        public RecyclerInfoDialog recycleInfoDialog;

        // Use this for initialization
        void Start()
        {
            // Fills the totals and hides every dialog, so the screen opens with no dialog showing.
            UpdateCartLayout();
            HideAllDialogs();
        }

        private void HideAllDialogs()
        {
            confirmEmptyCartDialog.Hide();
            confirmRecycleItemsDialog.Hide();
            recycleInfoDialog.Hide();
        }

        public void CloseEmptyCartDialog()
        {
            confirmEmptyCartDialog.Hide();
        }

        public void CloseRecyclerConfirmDialog()
        {
            confirmRecycleItemsDialog.Hide();
        }

        public void OnRequiresConfirmationShowDialog(uint totalNumCubes, long total)
        {
            confirmRecycleItemsDialog.Show();
            confirmRecycleItemsDialog.UpdateLabels(totalNumCubes, total);
        }

        public void OnRequiresConfirmEmptyCartDialog()
        {
            confirmEmptyCartDialog.Show();
        }

        public void ShowRecyclingBelowStartingCubesDialog()
        {
            // The title and message are read from the string table each time this opens.
            recycleInfoDialog.Show(StringTableBase<StringTable>.Instance.GetString(StringsRecyclerBelowStarting.TITLE), StringTableBase<StringTable>.Instance.GetString(StringsRecyclerBelowStarting.MESSAGE));
        }

        #region public methods
        /// <summary>
        /// The array index doubles as the Loot.CubeRarity value. Labels must therefore be ordered
        /// by rarity, and rarityCPUTotals must be at least as long as rarityRobitTotals.
        /// </summary>
        public void UpdateCartLayout()
        {
            for (int i = 0; i < rarityRobitTotals.Length; ++i)
            {
                long rarityTotal = recyclerCart.GetRarityCount((Loot.CubeRarity)i);
                rarityRobitTotals[i].text = rarityTotal.ToString("#,##0", CultureInfo.InvariantCulture);

                long  rarityTotalCPUTotal = recyclerCart.GetRarityRating((Loot.CubeRarity)i);
                rarityCPUTotals[i].text = rarityTotalCPUTotal.ToString("#,##0",CultureInfo.InvariantCulture);
            }
        }
        #endregion

        /// <summary>
        /// animationNames is indexed by rarity in the same way. Cubes with Undefined rarity play
        /// nothing.
        /// </summary>
        internal void PlayHighlightAnimation(CubeTypeID cubeTypeId)
        {
            var rarity = cubeRecyclerData.GetCubeRarity(cubeTypeId);
            if (rarity != Loot.CubeRarity.Undefined)
            {
                highlightAnimation.Play(animationNames[(int)rarity]);
            }
        }
    }
}
