/*
 * Fills a shop inventory row with a cube name and a count with thousands separators, and shows
 * only the rarity's background.
 */
using System.Collections.Generic;
using UnityEngine;

internal class RobotShopInventoryItem : MonoBehaviour
{
    public UILabel cubeName;
    public UILabel amount;
    public List<GameObject> backgrounds;
    public float verticalSpacing;

    public void SetData(string name, uint count, Loot.CubeRarity rarity)
    {
        this.cubeName.text = name;
        this.amount.text = string.Format("{0:N0}", count);

        for (int i = 0; i < this.backgrounds.Count; i++)
        {
            // The rarity's integer value is the index of the one active background; a value past
            // the list's end hides them all.
            this.backgrounds[i].SetActive(i == (int)rarity);
        }
    }
}
