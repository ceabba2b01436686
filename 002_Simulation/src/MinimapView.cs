using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

internal sealed class MinimapView : MonoBehaviour, IInjectionListener
{
	public float pingDuration = 2f;

	public bool showInitialGui = true;

	private readonly Dictionary<int, PlayerSprite> _players = new Dictionary<int, PlayerSprite>();

	private readonly Dictionary<int, TowerSprite> _towers = new Dictionary<int, TowerSprite>();

	private readonly Dictionary<int, float> _pingEndTimes = new Dictionary<int, float>();

	private PlayerSprite _mainPlayer;

	private Vector2 _myBasePosition;

	private Vector2 _enemyBasePosition;

	private Texture _texture;

	[Inject]
	internal PlayerRadarPresenter radarPresenter { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		radarPresenter.SetMinimapView(this);
	}

	public void RegisterMainPlayer()
	{
		_mainPlayer = new PlayerSprite();
		_mainPlayer.isAlly = true;
		_mainPlayer.isEnabled = true;
	}

	public void UnregisterMainPlayer()
	{
		_mainPlayer = null;
	}

	public void OnInitialGuiDisabled()
	{
		showInitialGui = false;
	}

	public void RegisterPlayer(int playerId, bool isAlly, bool isInMyPlatoon)
	{
		PlayerSprite sprite = new PlayerSprite();
		sprite.isAlly = isAlly;
		sprite.isInMyPlatoon = isInMyPlatoon;
		_players[playerId] = sprite;
	}

	public void UnregisterPlayer(int playerId)
	{
		_players.Remove(playerId);
		_pingEndTimes.Remove(playerId);
	}

	public void Enable(int playerId, bool enable)
	{
		PlayerSprite sprite;
		if (_players.TryGetValue(playerId, out sprite))
		{
			sprite.isEnabled = enable;
		}
	}

	public void UpdatePlayerSprite(Vector2 position, Quaternion playerRotation, Quaternion cameraRotation)
	{
		if (_mainPlayer == null)
		{
			return;
		}
		_mainPlayer.position = position;
		_mainPlayer.rotation = playerRotation;
		_mainPlayer.viewRotation = cameraRotation;
	}

	public void UpdateSprite(int playerId, Vector2 position, Quaternion rotation)
	{
		PlayerSprite sprite;
		if (_players.TryGetValue(playerId, out sprite))
		{
			sprite.position = position;
			sprite.rotation = rotation;
		}
	}

	public void PingSpottedPlayer(int playerId)
	{
		_pingEndTimes[playerId] = Time.time + pingDuration;
	}

	public bool IsPinged(int playerId)
	{
		float endTime;
		return _pingEndTimes.TryGetValue(playerId, out endTime) && Time.time < endTime;
	}

	public void SetBasePosition(Vector2 position, bool isMyTeam)
	{
		if (isMyTeam)
		{
			_myBasePosition = position;
		}
		else
		{
			_enemyBasePosition = position;
		}
	}

	public void SetTowerPosition(Vector2 position, int towerId)
	{
		GetTower(towerId).position = position;
	}

	public void SetTowerTeam(bool isMyTeam, int towerId)
	{
		GetTower(towerId).isMyTeam = isMyTeam;
	}

	public void SetTexture(Texture texture)
	{
		_texture = texture;
	}

	private TowerSprite GetTower(int towerId)
	{
		TowerSprite tower;
		if (!_towers.TryGetValue(towerId, out tower))
		{
			tower = new TowerSprite();
			_towers.Add(towerId, tower);
		}
		return tower;
	}

	private void Update()
	{
		if (_pingEndTimes.Count == 0)
		{
			return;
		}
		List<int> expired = null;
		foreach (KeyValuePair<int, float> ping in _pingEndTimes)
		{
			if (Time.time >= ping.Value)
			{
				if (expired == null)
				{
					expired = new List<int>();
				}
				expired.Add(ping.Key);
			}
		}
		if (expired != null)
		{
			for (int i = 0; i < expired.Count; i++)
			{
				_pingEndTimes.Remove(expired[i]);
			}
		}
	}

	private sealed class PlayerSprite
	{
		public Vector2 position;
		public Quaternion rotation = Quaternion.identity;
		public Quaternion viewRotation = Quaternion.identity;
		public bool isAlly;
		public bool isInMyPlatoon;
		public bool isEnabled;
	}

	private sealed class TowerSprite
	{
		public Vector2 position;
		public bool isMyTeam;
	}
}
