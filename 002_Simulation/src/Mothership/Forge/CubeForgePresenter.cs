namespace Mothership.Forge
{
	internal sealed class CubeForgePresenter
	{
		private CubeForge[] _screens = new CubeForge[( int )ScreenType.Count];

		internal void AddSelectableScreen( ScreenType screenType, CubeForge screen )
		{
			_screens[( int )screenType] = screen;
		}
	}
}
