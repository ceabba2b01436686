internal interface cvl
{
	void SetRoboshopActive(bool active);

	ScreenOpenResult ShowShop();

	bool HideShop();

	bool IsShopViewActive();
}
