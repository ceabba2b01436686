/*
 * Adds a lobby entry to either the local team or the enemy team. The local player's entry gets its
 * robot name as is and all four colour flags set. An enemy entry gets the profanity filter's
 * result for its robot name, and its last colour flag is set only when the name registry holds
 * that player name.
 */
using UnityEngine;
using Svelto.ECS.Legacy;
using Svelto.IoC;

namespace Simulation
{
	sealed class LobbyPlayerListViewSimulationPit:LobbyPlayerListView
	{
		[Inject]
		internal PlayerNameRegistry playerNamesContainer { private get; set; }

		internal override void AddPlayer(PlayerDataDependency playerData)
		{
			bool bIsMyPlayer = IsMe(playerData.PlayerName);

			if(bIsMyPlayer)
			{
				myTeam.AddPlayer(playerData, playerData.RobotName);
				myTeam.SetPlayerColour(playerData.PlayerName, true, true, true, true);
			}
			else
			{
				enemyTeam.AddPlayer(playerData, profanityFilter.Normalize(playerData.RobotName));
				enemyTeam.SetPlayerColour(playerData.PlayerName, false, false, false, playerNamesContainer.ContainsName(playerData.PlayerName));
			}
		}
	}
}
