/*
 * Shop cell for one cube type that turns its click overlay and input on or off, toggles a
 * highlight, shows the owned plus in-cart count and activates one rarity background.
 */
using System.Globalization;
using UnityEngine;

namespace Mothership
{
    internal sealed class CubeCellWidget : MonoBehaviour
    {
        public CubeTypeID type;

        public UILabel nameLabel;

        public UILabel robitsCostLabel;

        public UILabel countOfCubesOwnedLabel;

        public UISprite cubeSprite;

        public GameObject mainOverlayButton;

        public GameObject newCubeSpriteGobj;

        public GameObject[] backgroundsByRarity;

        public GameObject subtractButton;

        public GameObject disabledSubtractButton;

        public GameObject highlightThisCube;

        public Color normalOwnedColor;

        public Color colorWhenItemIsInCart;

        public UIInput uiInput;

        public void SetCannotClick(bool cannotClick)
        {
            this.mainOverlayButton.SetActive(!cannotClick);
            // The input field is optional, so it is only touched when assigned.
            if (this.uiInput != null)
            {
                this.uiInput.enabled = !cannotClick;
            }
        }

        public void ToggleHighlighting(bool toggle)
        {
            this.highlightThisCube.SetActive(toggle);
        }

        public void UpdateCountOwnedLabel(uint countOfCubesOwned, int cubesInCart)
        {
            // Owned 3 plus cart 2 gives 5; a negative cart such as -5 with 2 owned gives -3, which
            // the clamp raises to 0.
            int num = (int)countOfCubesOwned + cubesInCart;
            num = Mathf.Clamp(num, 0, 2147483647);
            this.countOfCubesOwnedLabel.text = num.ToString("N0", CultureInfo.InvariantCulture);
            // Any nonzero cart count, including a negative one, switches the label to the cart
            // color.
            if (cubesInCart != 0)
            {
                this.countOfCubesOwnedLabel.color = this.colorWhenItemIsInCart;
            }
            else
            {
                this.countOfCubesOwnedLabel.color = this.normalOwnedColor;
            }
        }

        public void SetBackground(Loot.CubeRarity rarity)
        {
            // Undefined leaves whichever background is already showing.
            if (rarity == Loot.CubeRarity.Undefined)
            {
                return;
            }
            // Hiding every background first leaves only the chosen one active.
            for (int i = 0; i < this.backgroundsByRarity.Length; i++)
            {
                this.backgroundsByRarity[i].SetActive(false);
            }
            // The rarity's enum value is used as the index, so backgroundsByRarity must be ordered
            // to match those values.
            this.backgroundsByRarity[(int)rarity].SetActive(true);
        }
    }
}
