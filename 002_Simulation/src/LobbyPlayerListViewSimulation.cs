/// <summary>
/// Sorts each added lobby player into the own-team or enemy list and sets its colour, using the
/// injected name registry to mark blocked players on either side.
/// </summary>
internal sealed class LobbyPlayerListViewSimulation : LobbyPlayerListView
{
	[Svelto.IoC.Inject]
	internal NameRegistry playerNamesContainer
	{
		private get;
		set;
	}

	#region LobbyPlayerListView overrides

	internal override void AddPlayer(PlayerDataDependency playerData)
	{
		var isMyTeam = this.IsMyTeam(playerData.TeamId);
		var isBlocked = this.playerNamesContainer.ContainsName(playerData.PlayerName);
		if (isMyTeam)
		{
			var isInMyPlaton = this.IsInMyPlatoon(playerData);
			var isMe = this.IsMe(playerData.PlayerName);

			this.myTeam.AddPlayer(playerData, playerData.RobotName);
			this.myTeam.SetPlayerColour(playerData.PlayerName, isMe, true, isInMyPlaton, isBlocked);
		}
		else
		{
			// Only enemy robot names pass through the profanity filter, and enemies never get the
			// me, team or platoon highlight.
			this.enemyTeam.AddPlayer(playerData, this.profanityFilter.Normalize(playerData.RobotName));
			this.enemyTeam.SetPlayerColour(playerData.PlayerName, false, false, false, isBlocked);
		}
	}
	#endregion
}
