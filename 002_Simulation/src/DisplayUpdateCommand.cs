/*
 * Command that runs the pf base Execute and then passes the same four values, irb to ire, first to
 * the prefab loader and then to the view initializer.
 */
using Svelto.IoC;

internal sealed class DisplayUpdateCommand : pf
{
	public override void Execute()
	{
		base.Execute();
		this.PrefabLoader.SetAtlasData(irb, irc, ird, ire);
		this.ViewInitializer.SetAtlases(this.irb, this.irc, this.ird, this.ire);
	}
	
	[Inject]
	internal LobbyViewBase PrefabLoader
	{
		private get
		{
			return this.prefabLoader;
		}
		set
		{
			this.prefabLoader = value;
		}
	}
	
	[Inject]
	internal BattleStatsPresenter ViewInitializer
	{
		private get
		{
			return this.viewInitializer;
		}
		set
		{
			this.viewInitializer = value;
		}
	}

	private LobbyViewBase prefabLoader;
	
	private BattleStatsPresenter viewInitializer;
}
