internal interface IRobotShop
{
	void SetRoboshopActive(bool active);

	ScreenOpenResult ShowShop();

	bool HideShop();

	bool IsShopViewActive();
}
