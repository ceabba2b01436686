/*
 * Shows the cubes collected from salvage crates as a scrolling list. After injection it subscribes
 * to the crate controller's item-collected event. Each event either adds to an existing row's
 * quantity or clones the template into a new row. Every change re-sorts the rows and, one frame
 * later, stacks them downward from the template and resizes the slider panel. A change of screen
 * resolution repeats that layout, and OnDisable calls EmptyList.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

internal sealed partial class SalvageCrateCollectListDisplay : MonoBehaviour, IInjectionListener
{
	public GameObject listItemTemplate;

    public GameObject panel;

    UISliderPanelMover _panelMover;
    public UISlider slider;

    /// <summary>
    /// Screen size at the last layout; LateUpdate compares the current size against it to detect a
    /// resolution change.
    /// </summary>
    Vector2 _lastResolution;

    public int fixedItemSpacing = 30;

    /// <summary>
    /// Rows in display order; Sort uses the rows' own CompareTo, and RefreshElementPositions places
    /// each row by its index.
    /// </summary>
    List<SalvageCrateCollectListItem> _sortedCollectedItemsList = new List<SalvageCrateCollectListItem>();

    private sealed class CollectedItemInfo
    {
        public int Quantity = 0;
        public Loot.CubeRarity Rarity = Loot.CubeRarity.Undefined;
        public SalvageCrateCollectListItem ListItem = null;
    }

    /// <summary>
    /// Keyed by cube name, so repeated collections of the same cube share one row and a running
    /// total.
    /// </summary>
    Dictionary<string, CollectedItemInfo> _itemInfo = new Dictionary<string, CollectedItemInfo>();

    SalvageCrateController _salvageCrateController;

    [Svelto.IoC.Inject]
    internal SalvageCrateController salvageCrateController
    {
        private get { return this._salvageCrateController; }
        set { this._salvageCrateController = value; }
    }

    public void OnDependenciesInjected()
    {
        salvageCrateController.OnCrateItemCollected += AddItems;

        // Recording the starting resolution keeps the first LateUpdate from rebuilding at once.
        _lastResolution.x = Screen.width;
        _lastResolution.y = Screen.height;

        _panelMover = panel.GetComponent<UISliderPanelMover>();
    }

    void OnDisable()
    {
        EmptyList();
    }

    public void AddItems(string cubeName, uint amount, Loot.CubeRarity rarity)
    {
        if (_itemInfo.ContainsKey(cubeName))
        {
            // The rarity stays the one from the first add; for example, collecting 3 and then 2 of
            // a cube shows x5 on one row.
            _itemInfo[cubeName].Quantity += (int)amount;
            _itemInfo[cubeName].ListItem.SetQuantity(_itemInfo[cubeName].Quantity);
        }
        else
        {
            var newItem = CreateNewListItem(cubeName, (int)amount, rarity);

            var itemInfo = new CollectedItemInfo();
            itemInfo.ListItem = newItem;
            itemInfo.Quantity = (int)amount;
            itemInfo.Rarity = rarity;
            _itemInfo[cubeName] = itemInfo;
        }

        // This runs after every add, new or repeated, so quantity changes also trigger a re-sort
        // and a layout.
        OrganiseListByRarity();
    }

    SalvageCrateCollectListItem CreateNewListItem(string cubeName, int amount, Loot.CubeRarity rarity)
    {
        var itemTemplate = UnityEngine.Object.Instantiate(listItemTemplate.gameObject) as GameObject;
        var itemWidgetTemplate = itemTemplate.GetComponent<UIWidget>();
        // Anchors update only on enable, and all four targets are cleared, so the clone keeps the
        // position the layout gives it instead of following the template's anchors.
        itemWidgetTemplate.updateAnchors = UIRect.AnchorUpdate.OnEnable;
        itemWidgetTemplate.topAnchor.target = null;
        itemWidgetTemplate.bottomAnchor.target = null;
        itemWidgetTemplate.leftAnchor.target = null;
        itemWidgetTemplate.rightAnchor.target = null;

        var component = itemTemplate.GetComponent<SalvageCrateCollectListItem>();
        itemTemplate.transform.SetParent(listItemTemplate.transform.parent);
        // Reparenting keeps world scale by adjusting local scale, so local scale is reset to one.
        itemTemplate.transform.localScale = Vector3.one;
        component.SetName(cubeName);
        component.SetQuantity(amount);
        component.SetRarity(rarity);

        _sortedCollectedItemsList.Add(component);

        component.gameObject.SetActive(true);

        return component;
    }

    void OrganiseListByRarity()
    {
        //Sort
        _sortedCollectedItemsList.Sort();

        // The slider is reset to 0 and hidden until the coroutine has repositioned the rows.
        slider.Set(0, true);
        slider.gameObject.SetActive(false);

        // Every call starts its own coroutine; several adds in one frame queue several layouts
        // that all give the same result.
        StartCoroutine(this.RefreshElementPositions());
    }

    IEnumerator RefreshElementPositions()
    {
        yield return null;
        var startY = listItemTemplate.transform.localPosition.y;
        var startX = listItemTemplate.transform.localPosition.x;

        for (int index = 0; index < _sortedCollectedItemsList.Count; index++)
        {
            // Row i sits i times the spacing below the template; with spacing 30 and a template at
            // y 100, the rows go at 100, 70 and 40.
            _sortedCollectedItemsList[index].transform.localPosition = new Vector3(startX, startY - (index * fixedItemSpacing), 0f);
        }

        // For example, 3 rows, spacing 30 and start y -20 give 30*3 - (-20) = 110.
        _panelMover.panelSize.y = (fixedItemSpacing * _sortedCollectedItemsList.Count) - startY;
        slider.gameObject.SetActive(true);
    }

    public void OnSliderChange()
    {
        _panelMover.OnValueChange();
    }

    void EmptyList()
    {
        for (int index = 0; index < _sortedCollectedItemsList.Count; index++)
        {
            Destroy(_sortedCollectedItemsList[index].gameObject);
        }

        _sortedCollectedItemsList.Clear();
        _itemInfo.Clear();
    }

    /// <summary>
    /// Re-sorts and re-lays out the rows, then records the resolution so that one change triggers
    /// only one rebuild.
    /// </summary>
    private void RebuildEntireList()
    {
        OrganiseListByRarity();
        _lastResolution.x = Screen.width;
        _lastResolution.y = Screen.height;
    }

    void LateUpdate()
    {
        // Any change in width or height since the last layout rebuilds the list.
        if(_lastResolution.x != Screen.width || _lastResolution.y!= Screen.height)
        {
            RebuildEntireList();
        }
    }
}
