using System.Collections.Generic;
using Mothership;
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class RobotShopMainView : MonoBehaviour, IInjectionListener, IChainListener
{
	public GameObject showroomView;

	public GameObject modelView;

	public RobotShopFilterView sortByFilter;

	public RobotShopFilterView searchFieldFilter;

	public RobotShopFilterView searchModeFilter;

	public RobotShopCommunityItemView itemTemplate;

	public Transform itemGrid;

	[Inject]
	internal RobotShopController controller { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		controller.SetShopView(this);
		sortByFilter.SetSortByFilter(controller.SetSortMode);
		searchFieldFilter.SetSearchFieldFilter(controller.SetSearchField);
		searchModeFilter.SetSearchModeFilter(controller.SetSearchMode);
	}

	void IChainListener.Listen(object message)
	{
		RobotShopItemBroadcaster.ItemMessage itemMessage = message as RobotShopItemBroadcaster.ItemMessage;
		if (itemMessage != null && itemMessage.Kind() == ItemAction.Buy)
		{
			controller.PurchaseItem(itemMessage.Value());
		}
	}

	public bool IsActive
	{
		get
		{
			return base.gameObject.activeSelf;
		}
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
		SwitchToShowroomView();
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public void SwitchToModelView()
	{
		showroomView.SetActive(false);
		modelView.SetActive(true);
	}

	public void SwitchToShowroomView()
	{
		modelView.SetActive(false);
		showroomView.SetActive(true);
	}

	public void ShowItems(List<RobotShopItemState> items)
	{
		for (int i = itemGrid.childCount - 1; i >= 0; i--)
		{
			Destroy(itemGrid.GetChild(i).gameObject);
		}
		for (int i = 0; i < items.Count; i++)
		{
			RobotShopCommunityItemView view = Instantiate(itemTemplate.gameObject).GetComponent<RobotShopCommunityItemView>();
			view.transform.SetParent(itemGrid);
			view.gameObject.SetActive(true);
			view.SetData(items[i], i, base.transform);
		}
	}
}
