/*
 * Builds the recycler's grid of cube buttons for the selected category. Buttons are laid out in
 * rows that fit the screen width, and the scroll range is sized to the row count. Each rebuild
 * clones the hidden template widget once per eligible cube and fills it from the injected catalog,
 * inventory, recycler data and cart. Rebuilds happen on enable, on a category change while
 * visible, on premium or inventory messages, and whenever the screen resolution differs from the
 * one recorded at the last rebuild.
 */
using Svelto.IoC;
using UnityEngine;
using Svelto.Context;
using Svelto.Factories;
using System;
using System.Globalization;
using Svelto.SignalChain;

// ReSharper disable once CheckNamespace
namespace Mothership.Recycler
{
    internal sealed partial class CubeRecyclerLayout : MonoBehaviour, IWaitForFrameworkDestruction, IInjectionListener, IChainListener
    {
        #region Dependency Injections
        [Inject] 
        internal CubeCatalog cubeList { private get; set; }

        [Inject]
        internal CubeInventory cubeInventory { private get; set; }

        [Inject]
        internal ICubeDataSource cubeRecyclerData { private get; set; }

        [Inject]
        internal IGameObjectFactory gameObjectFactory { private get; set; }

        [Inject]
        internal CurrentCubeCategory currentCategory { private get; set; }

        [Inject]
        internal CubeInventory3 recyclerCart { private get; set; }

        [Inject]
        internal CubeVisibilityChecker cubeVisibilityChecker { private get; set; }
        #endregion

        private const float MIN_SCREEN_HEIGHT = 600.0f;

        public GameObject cubeWidget;
        public GameObject panel;
        public UISlider slider;
        public Vector2 cubeWidgetSize;
        public float leftBorder;
        public float rightBorder;
        public float spacing;

        private Vector2 _lastResolution;
        private UISliderPanelMover _panelMover;
        private UIPanel _panel;
        private bool _initialized;

        #region IInjectionListener
        /// <summary>
        /// Runs once after injection. _initialized keeps OnEnable from rebuilding before these
        /// services exist. The template is deactivated so only its clones appear, and the default
        /// category is set after the handler is attached.
        /// </summary>
        void IInjectionListener.OnDependenciesInjected()
        {
            currentCategory.selectedNewCubeCategory += OnSelectedNewCubeCategory;
            cubeWidget.SetActive(false);
            _panelMover = panel.GetComponent<UISliderPanelMover>();
            _panel = panel.GetComponent<UIPanel>();
            currentCategory.selectedCategory = CubeCategory.Chassis;

            _initialized = true;
        }
        #endregion

        #region IWaitForFramworkDestruction
        /// <summary>
        /// Detaches the category handler added in OnDependenciesInjected.
        /// </summary>
        void IWaitForFrameworkDestruction.OnFrameworkDestroyed()
        {
            currentCategory.selectedNewCubeCategory -= OnSelectedNewCubeCategory;
        }
        #endregion

        /// <summary>
        /// Clears before recreating, because RecreateButtons only adds widgets and never reuses
        /// existing ones.
        /// </summary>
        private void UpdateCubeButtons()
        {
            ClearCubeButtons();
            RecreateButtons();
        }

        #region message handlers
        /// <summary>
        /// Premium and inventory changes can change which cubes are listed and their counts, so
        /// they rebuild the grid. A cart total change only refreshes the existing widgets.
        /// </summary>
        public void Listen(object message)
        {
            if (message is PremiumChangedMessage)
            {
                UpdateCubeButtons();
            }

            if(message is CubeInventoryChangedMessage)
            {
                UpdateCubeButtons();
            }

            if (message is CartTotalChangedMessage)
            {
                UpdateWidgetsOnTotalChanged();
            }
        }
        #endregion

        /// <summary>
        /// Rebuilds on every open and refreshes the cart, whose refresh listeners include
        /// RecyclerCartLayout.HideAllDialogs.
        /// </summary>
        void OnEnable()
        {
            if (_initialized)
            {
                UpdateCubeButtons();
                recyclerCart.Refresh();
            }
        }

        private void RecreateButtons()
        {
            // Calc the left border x value
            int buttonsOnWidth = GetButtonsInWidth();
            // i starts at -1 so the first increment gives column 0. j is the row index and goes
            // negative, so rows run downward from y = 0.
            int i = -1;
            int j = 0;
            // The spare width is split into buttonsOnWidth + 1 gaps, and leftX is half of what
            // remains, which centres the row. Example: width 1000, borders 50 each, widget 100 and
            // spacing 20 give 7 buttons. The gaps are (900 - 700) / 8 = 25, and leftX = (900 - 7 *
            // 125) / 2 = 12.5.
            float newSpacingX = Screen.width - leftBorder - rightBorder - (buttonsOnWidth * cubeWidgetSize.x);
            newSpacingX /= (buttonsOnWidth + 1);
            float leftX = Screen.width - leftBorder - rightBorder - (buttonsOnWidth * (cubeWidgetSize.x + newSpacingX));
            leftX /= 2;
            foreach (CubeTypeID cubeID in cubeList.GetCubeCompleteList())
            {
                // A cube is listed only if it belongs in the current tab, has a defined rarity and
                // Normal recycle status, and at least one copy is owned.
                if (cubeVisibilityChecker.ShowInRecyclingTab(cubeID, currentCategory.selectedCategory)
                    && cubeRecyclerData.GetCubeRarity(cubeID) != Loot.CubeRarity.Undefined)
                {
                    CubeRecycleState recycleStatus = cubeRecyclerData.GetCubeInfo(cubeID);
                    uint countOfCubes = 0;
                    if (cubeInventory.IsOwned(cubeID))
                    {
                        countOfCubes = cubeInventory.GetOwnedCount(cubeID);
                    }

                    if (recycleStatus == CubeRecycleState.Normal && countOfCubes > 0)
                    {
                        i++;
                        // With 7 per row, the 8th eligible cube lands at column 0, row -1.
                        if (i == buttonsOnWidth)
                        {
                            i = 0;
                            j--;
                        }
                        // newSpacingX is used both horizontally and vertically, so the row pitch
                        // is cubeWidgetSize.y + newSpacingX.
                        Vector2 position = new Vector2(((i * (cubeWidgetSize.x + newSpacingX)) + leftX), (j * (cubeWidgetSize.y + newSpacingX)));
                        CreateButton(position, cubeID);
                    }
                }
            }

            // |j| + 1 is the row count, which is 1 even when no cube qualifies. The resolution is
            // recorded here so Update can detect a change.
            UpdateSlider(Math.Abs(j) + 1, newSpacingX);
            _lastResolution.x = Screen.width;
            _lastResolution.y = Screen.height;
        }

        /// <summary>
        /// Content height is rows times row pitch plus half a gap. When it exceeds the clipped
        /// panel height, only the overflow is stored. Example: 5 rows of 100 with gap 25 give
        /// 637.5, and a clip height of 400 leaves 237.5.
        /// </summary>
        private void UpdateSlider(int rows, float spacing)
        {
            float sliderSize = rows * (cubeWidgetSize.y + spacing) + spacing * 0.5f;
            if (sliderSize > _panel.finalClipRegion.w)
            {
                sliderSize = sliderSize - _panel.finalClipRegion.w;
            }

            _panelMover.panelSize.y = sliderSize;

            slider.ForceUpdate();
        }

        /// <summary>
        /// Rounds down. If not one widget fits, this returns 0, and RecreateButtons then puts each
        /// button on its own row.
        /// </summary>
        private int GetButtonsInWidth()
        {
            float width = Screen.width - leftBorder - rightBorder;
            int itemsInWidth = (int)Mathf.Floor(width / (cubeWidgetSize.x + spacing));
            return itemsInWidth;
        }

        /// <summary>
        /// Clones the template under the panel and fills its CubeCellWidget. A clone without one is
        /// placed and named but left unfilled.
        /// </summary>
        private void CreateButton(Vector2 position, CubeTypeID cubeID)
        {
            var currentType = cubeList.GetRowFromCubeType(cubeID);
            Vector3 newPosition = new Vector3(position.x, position.y, 0.0f);

            var cubeButtonType = gameObjectFactory.Build(cubeWidget);
            cubeButtonType.transform.parent = panel.transform;
            cubeButtonType.transform.localScale = Vector3.one;
            cubeButtonType.transform.localPosition = newPosition;
            cubeButtonType.name = StringTableBase<StringTable>.Instance.GetString(currentType.nameStrKey);
            cubeButtonType.SetActive(true);

            CubeCellWidget cubeCellWidget = cubeButtonType.GetComponent<CubeCellWidget>();

            if (cubeCellWidget != null)
            {
                cubeCellWidget.type = cubeID;
                cubeCellWidget.nameLabel.text = StringTableBase<StringTable>.Instance.GetString(currentType.nameStrKey);
                uint countOfCraftableCubesInCart = recyclerCart.GetCubeCount(cubeID);

                uint countOfCubesOwned = 0;
                if (cubeInventory.IsOwned(cubeID))
                {
                    countOfCubesOwned = cubeInventory.GetOwnedCount(cubeID);
                }

                cubeCellWidget.countOfCubesOwnedLabel.text = countOfCubesOwned.ToString("#,##0", CultureInfo.InvariantCulture);
                cubeCellWidget.UpdateCountOwnedLabel(countOfCubesOwned, -(int)countOfCraftableCubesInCart);
                var rarity = cubeRecyclerData.GetCubeRarity(cubeID);
                cubeCellWidget.robitsCostLabel.text = cubeRecyclerData.GetCubeCost(cubeID).ToString("#,##0", CultureInfo.InvariantCulture);

                // The live subtract button shows only when the cart already holds this cube.
                // Otherwise its disabled twin is shown.
                if (recyclerCart.GetCubeCount(cubeID) > 0)
                {
                    cubeCellWidget.subtractButton.SetActive(true);
                    cubeCellWidget.disabledSubtractButton.SetActive(false);
                }
                else
                {
                    cubeCellWidget.subtractButton.SetActive(false);
                    cubeCellWidget.disabledSubtractButton.SetActive(true);
                }

                if (cubeInventory.GetNewCubeIds().Contains(cubeID.ID))
                {
                    cubeCellWidget.newCubeSpriteGobj.SetActive(true);
                }

                cubeCellWidget.SetBackground(rarity);

                string spriteName;
                // Rows marked localiseSprite hold a string-table key, so the sprite name is looked
                // up first.
                if (currentType.cubeData.localiseSprite)
                {
                    spriteName = StringTableBase<StringTable>.Instance.GetString(currentType.spriteName);
                }
                else
                {
                    spriteName = currentType.spriteName;
                }
                cubeCellWidget.cubeSprite.spriteName = spriteName;
            }
        }

        /// <summary>
        /// Resizing is noticed by polling each frame, because _lastResolution changes only in
        /// RecreateButtons.
        /// </summary>
        private void Update()
        {
            if (_lastResolution.x != Screen.width || _lastResolution.y != Screen.height)
            {
                UpdateCubeButtons();
            }
        }

        /// <summary>
        /// Skipped while the panel is hidden, and OnEnable rebuilds when the screen is next shown.
        /// </summary>
        private void OnSelectedNewCubeCategory(CubeCategory category)
        {
            if (_panel.gameObject.activeInHierarchy)
            {
                UpdateCubeButtons();
            }
        }

        private void ClearCubeButtons()
        {
            foreach (CubeCellWidget cubeCellWidget in panel.GetComponentsInChildren<CubeCellWidget>(true))
            {
                if (cubeCellWidget.gameObject != cubeWidget)
                {
                    Destroy(cubeCellWidget.gameObject);
                }
            }
        }

        private void UpdateWidgetsOnTotalChanged()
        {
            foreach (CubeCellWidget cubeCellWidget in panel.GetComponentsInChildren<CubeCellWidget>())
            {
                uint countOfCubesOwned = 0;
                if (cubeInventory.IsOwned(cubeCellWidget.type))
                {
                    countOfCubesOwned = cubeInventory.GetOwnedCount(cubeCellWidget.type);
                }

                uint countOfCubesInCart = recyclerCart.GetCubeCount(cubeCellWidget.type);
                cubeCellWidget.UpdateCountOwnedLabel(countOfCubesOwned, -(int)countOfCubesInCart);
                cubeCellWidget.subtractButton.SetActive(countOfCubesInCart > 0);
                cubeCellWidget.disabledSubtractButton.SetActive(countOfCubesInCart == 0);
            }
        }
    }
}
