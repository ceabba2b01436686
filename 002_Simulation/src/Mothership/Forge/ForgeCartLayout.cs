/*
 * Builds and lays out the forge cart's rows and owns its three dialogs. A hidden template widget
 * is cloned once per cube type in the cart, and each clone is stacked one row below the previous
 * one. The cart's total-changed, committed and empty events open the matching dialog, and these
 * handlers are registered only while the component is enabled. Start runs one-off setup and then
 * enables itself by hand, so the handlers and the first layout exist from the first frame.
 * UpdateCartLayout can be called by other components whenever the cart's contents change.
 */
using Svelto.Factories;
using Svelto.IoC;
using System.Collections.Generic;
using System.Collections;
using System.Globalization;
using UnityEngine;

namespace Mothership.Forge
{
    internal sealed partial class ForgeCartLayout : MonoBehaviour
    {
        private const string SC_SPRITE_NAME = "Icon_RP_22x22";

        /// <summary>
        /// Panel height, in local units, that the content must exceed before the scroll panel's
        /// size is changed.
        /// </summary>
        private const float MIN_SCREEN_HEIGHT = 600f;

        public NotEnoughRobitsDialog notEnoughRobitsDialog;

        public ConfirmForgeItemsDialog confirmForgeItemsDialog;

        public ConfirmEmptyCartDialog confirmEmptyCartDialog;

        public UISlider cartSlider;

        public GameObject cartWidget;

        public UIButton forgeButton;

        public Transform panel;

        public float height;

        public float spacing;

        public float totalTopBorder;

        /// <summary>
        /// Local position of the template widget, captured before it is hidden; every row is offset
        /// from it.
        /// </summary>
        private Vector3 _firstWidgetPos;

        private UISliderPanelMover _panelMover;

        private bool _initialized;

        [Inject]
        internal CubeInventory2 forgeCart
        {
            private get;
            set;
        }

        [Inject]
        internal ConfigProvider cubeList
        {
            private get;
            set;
        }

        [Inject]
        internal IGameObjectFactory gameObjectFactory
        {
            private get;
            set;
        }

        [Inject]
        internal ICubeRarityProvider cubeForgeData
        {
            private get;
            set;
        }

        private void RegisterCartEvents()
        {
            forgeCart.AddTotalChangedListener(OnForgeCubeFailedInsufficientRobits);
            forgeCart.AddCommittedListener(OnRequiresConfirmationShowDialog);
            forgeCart.AddEmptyListener(OnRequiresConfirmEmptyCartDialog);
        }

        private void UnregisterCartEvents()
        {
            forgeCart.RemoveTotalChangedListener(OnForgeCubeFailedInsufficientRobits);
            forgeCart.RemoveCommittedListener(OnRequiresConfirmationShowDialog);
            forgeCart.RemoveEmptyListener(OnRequiresConfirmEmptyCartDialog);
        }

        private void Start()
        {
            // The position must be read here, before the template is deactivated, because all rows
            // are placed relative to it.
            _firstWidgetPos = cartWidget.transform.localPosition;
            notEnoughRobitsDialog.Hide();
            confirmForgeItemsDialog.Hide();
            confirmEmptyCartDialog.Hide();
            // The template stays inactive so that only its clones appear as rows.
            cartWidget.SetActive(false);
            _panelMover = panel.GetComponent<UISliderPanelMover>();
            _initialized = true;
            // Unity calls OnEnable before Start, when _initialized is still false, so the first
            // enable registers nothing; calling it here performs that first registration and
            // layout.
            OnEnable();
        }

        private void OnEnable()
        {
            if (_initialized)
            {
                RegisterCartEvents();
                UpdateCartLayout();
            }
        }

        /// <summary>
        /// Unregistering here keeps the listeners paired with OnEnable, so a later re-enable does
        /// not add the same handlers twice, and any open dialog is closed along with the screen.
        /// </summary>
        private void OnDisable()
        {
            if (_initialized)
            {
                UnregisterCartEvents();
                notEnoughRobitsDialog.Hide();
                confirmForgeItemsDialog.Hide();
                confirmEmptyCartDialog.Hide();
            }
        }

        public void CloseForgeConfirmEmptyCart()
        {
            confirmEmptyCartDialog.Hide();
        }

        public void CloseForgeConfirmDialog()
        {
            confirmForgeItemsDialog.Hide();
        }

        /// <summary>
        /// topUp is the amount of currency still missing, which is passed to the dialog for
        /// display.
        /// </summary>
        public void OnForgeCubeFailedInsufficientRobits(long topUp)
        {
            notEnoughRobitsDialog.Show(topUp);
        }

        public void OnRequiresConfirmEmptyCartDialog()
        {
            confirmEmptyCartDialog.Show();
        }

        public void OnRequiresConfirmationShowDialog(uint cubicFragments, long robitsValue)
        {
            confirmForgeItemsDialog.Show();
            confirmForgeItemsDialog.UpdateLabels(cubicFragments, robitsValue);
        }

        /// <summary>
        /// Rebuilds every row from the cart's current counts.
        /// </summary>
        public void UpdateCartLayout()
        {
            ClearCartButtons();
            int rowIndex = 0;
            Vector3 widgetPosition = Vector3.zero;
            forgeCart.ForEachCount(delegate(CubeTypeID cubeType, uint count)
            {
                widgetPosition = _firstWidgetPos;
                // rowIndex is zero or negative, so each row sits lower than the last: with height
                // 40 and spacing 10 the offsets are 0, -50, -100 and so on.
                widgetPosition += new Vector3(0f, (float)rowIndex * (height + spacing), 0f);
                CreateButton(widgetPosition, cubeType);
                rowIndex--;
            });

            // After the loop, rowIndex is minus the row count. With a 50-unit pitch, 13 rows give
            // 650, which exceeds 600, so panelSize.y becomes 650; 12 rows give exactly 600, and
            // the size is left as it was.
            if (Mathf.Abs(rowIndex) * (height + spacing) > MIN_SCREEN_HEIGHT)
            {
                _panelMover.panelSize.y = Mathf.Abs(rowIndex) * (height + spacing);
            }

            // The slider update runs as a task so it can wait for a frame after the rows are
            // built.
            TaskRunner.Instance.Run(this.UpdateSlider);
        }

        private void ClearCartButtons()
        {
            foreach (ForgeCartCubeWidget cartCubeWidget in panel.GetComponentsInChildren<ForgeCartCubeWidget>(true))
            {
                if (cartCubeWidget.gameObject != cartWidget)
                {
                    Destroy(cartCubeWidget.gameObject);
                }
            }
        }

        private IEnumerator UpdateSlider()
        {
            // The slider refresh is deferred until after the frame in which the rows and panel
            // size changed.
            yield return null; // wait one frame

            cartSlider.ForceUpdate();
        }

        /// <summary>
        /// Clones the template for one cube type and fills in its name, sprite, count, cost and
        /// rarity background.
        /// </summary>
        private void CreateButton(Vector3 newWidgetPos, CubeTypeID cubeType)
        {
            CubeTypeData cube = this.cubeList.TryGetCubeTypeData(cubeType);
            GameObject gameObject = gameObjectFactory.Build(cartWidget);
            gameObject.transform.parent = this.panel.transform;
            // Scale is reset after reparenting so the clone does not keep a scale inherited from
            // its new parent.
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = newWidgetPos;
            gameObject.name = cube.nameStrKey;
            gameObject.SetActive(value: true);
            ForgeCartCubeWidget component = gameObject.GetComponent<ForgeCartCubeWidget>();
            if (component != null)
            {
                uint num = forgeCart.GetCount(cubeType);
                long num2 = cubeForgeData.GetCubePrice(cubeType);
                component.type = cubeType;
                component.name = "F_Row";
                component.cubeName.text = StringTableBase<StringTable>.Instance.GetString(cube.nameStrKey);
                component.cubeSprite.spriteName = cube.spriteName;
                component.cubeTotal.text = num.ToString("0", CultureInfo.InvariantCulture);
                // The row cost is count times unit cost: 3 cubes at 250 give 750. The uint is
                // widened to long before the multiplication.
                component.robitsCost.text = (num * num2).ToString("0", CultureInfo.InvariantCulture);
                component.SetBackgroundRarity(cubeForgeData.GetCubeRarity(cubeType));
            }
        }
    }
}
