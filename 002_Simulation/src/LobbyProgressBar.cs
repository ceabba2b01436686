using UnityEngine;

internal sealed class LobbyProgressBar : MonoBehaviour
{
	public UIProgressBar progressBar;

	private PlayerRosterBuilder _rosterBuilder;

	private PlayerTeamService _teamService;

	private int _playersLoaded;

	public void Initialise(PlayerRosterBuilder rosterBuilder, PlayerTeamService teamService)
	{
		_rosterBuilder = rosterBuilder;
		_teamService = teamService;
		_playersLoaded = 0;
		_rosterBuilder.AddAddedListener(OnPlayerAdded);
		SetProgress(0f);
	}

	public void Fill()
	{
		if (_rosterBuilder != null)
		{
			_rosterBuilder.RemoveAddedListener(OnPlayerAdded);
			_rosterBuilder = null;
		}
		SetProgress(1f);
	}

	private void OnDestroy()
	{
		if (_rosterBuilder != null)
			_rosterBuilder.RemoveAddedListener(OnPlayerAdded);
	}

	private void OnPlayerAdded()
	{
		_playersLoaded++;
		int playerCount = _teamService != null ? _teamService.GetAllPlayerData().Count : 0;
		SetProgress(playerCount > 0 ? Mathf.Clamp01((float)_playersLoaded / playerCount) : 0f);
	}

	private void SetProgress(float progress)
	{
		if (progressBar != null)
			progressBar.value = progress;
	}
}
