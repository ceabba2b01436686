sealed partial class PromoCodeItemsAwardedPresenter
{
	public enum CubeAwardEntryKind
	{
		ScreenAppear,
		CubeAppear,
		CubeDisappear
	}
}
