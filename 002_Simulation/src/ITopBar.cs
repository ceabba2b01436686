internal interface ITopBar
{
	void SetTopBar(TopBar topBar);

	void SetBuildMode(TopBarBuildMode buildModeBar);
}
