using Authentication;
using Svelto.IoC;
using UnityEngine;

internal abstract class LobbyPlayerListView : MonoBehaviour, IInjectionListener
{
	public LobbyTeamListView myTeam;

	public LobbyTeamListView enemyTeam;

	private bool _open;

	[Inject]
	internal PlayerTeamService TeamService { private get; set; }

	[Inject]
	internal TextNormalizer profanityFilter { get; set; }

	internal abstract void AddPlayer(PlayerDataDependency playerData);

	public virtual void OnDependenciesInjected()
	{
		if (TeamService != null)
		{
			foreach (PlayerDataDependency playerData in TeamService.GetAllPlayerData())
				AddPlayer(playerData);
		}
		_open = true;
	}

	public bool IsOpen()
	{
		return _open;
	}

	protected bool IsMe(string playerName)
	{
		return User.Instance() != null && string.Equals(User.Instance().Username, playerName, System.StringComparison.OrdinalIgnoreCase);
	}

	protected bool IsMyTeam(int teamId)
	{
		return TeamService != null && (uint)teamId == TeamService.GetTeamId();
	}

	protected bool IsInMyPlatoon(PlayerDataDependency playerData)
	{
		return TeamService != null && playerData.PlatoonId != 255 && playerData.PlatoonId == TeamService.GetPlatoonId();
	}
}
