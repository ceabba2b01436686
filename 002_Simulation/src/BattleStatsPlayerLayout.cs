using System.Collections.Generic;
using Svelto.IoC;
using UnityEngine;

internal class BattleStatsPlayerLayout : MonoBehaviour, IInjectionListener
{
	public GameObject playerWidgetTemplate;

	public Transform playerGrid;

	public float rowHeight = 30f;

	public UIButton okButton;

	public Color localPlayerColour = Color.yellow;

	public Color friendlyTeamColour = Color.blue;

	public Color enemyTeamColour = Color.red;

	public Color highlightedTeamColour = Color.white;

	private readonly List<GameObject> _widgets = new List<GameObject>();

	[Inject]
	internal BattleStatsPresenter presenter { private get; set; }

	void IInjectionListener.OnDependenciesInjected()
	{
		presenter.Initialize(this);
	}

	private void Awake()
	{
		OnGameStart();
	}

	protected virtual void OnGameStart()
	{
		SetOKButtonEnabled(false);
	}

	public virtual void GameEnded()
	{
		SetOKButtonEnabled(true);
	}

	public void Show()
	{
		base.gameObject.SetActive(true);
	}

	public void Hide()
	{
		base.gameObject.SetActive(false);
	}

	public bool IsVisible()
	{
		return base.gameObject.activeSelf;
	}

	public void SetOKButtonEnabled(bool enabled)
	{
		okButton.isEnabled = enabled;
	}

	public void OnOKClicked()
	{
		presenter.Open();
	}

	public void PlaceOKButton()
	{
		okButton.transform.localPosition = new Vector3(okButton.transform.localPosition.x, -rowHeight * _widgets.Count, okButton.transform.localPosition.z);
	}

	public void AddWidget()
	{
		GameObject widget = Object.Instantiate(playerWidgetTemplate);
		widget.transform.parent = (playerGrid != null) ? playerGrid : base.transform;
		widget.transform.localScale = Vector3.one;
		widget.transform.localPosition = new Vector3(0f, -rowHeight * _widgets.Count, 0f);
		widget.SetActive(true);
		_widgets.Add(widget);
	}

	public void SetTeamColour(int index, bool highlighted, bool isEnemyTeam)
	{
		UISprite background = _widgets[index].GetComponent<UISprite>();
		if (background != null)
		{
			background.color = highlighted ? highlightedTeamColour : (isEnemyTeam ? enemyTeamColour : friendlyTeamColour);
		}
	}

	public void UpdatePlayerWidget(int index, bool isLocalPlayer, bool isEnemyTeam, string playerName, bool isFriend, bool invitePending, bool isPrivateMatch, string clanName)
	{
		UILabel[] labels = GetLabels(index);
		labels[0].text = playerName;
		labels[0].color = isLocalPlayer ? localPlayerColour : (isEnemyTeam ? enemyTeamColour : friendlyTeamColour);
		if (labels.Length > 1)
		{
			labels[1].text = clanName;
		}
		UpdateFriendStatus(index, isFriend || isLocalPlayer, invitePending, isPrivateMatch);
	}

	public void SetStatsLabel(int index, InGameStatId statId, uint value)
	{
		UILabel[] labels = GetLabels(index);
		int labelIndex = 2 + (int)statId;
		if (labelIndex < labels.Length)
		{
			labels[labelIndex].text = value.ToString();
		}
	}

	public void UpdateFriendStatus(int index, bool isFriend, bool invitePending, bool isPrivateMatch)
	{
		UIButton addFriendButton = _widgets[index].GetComponentInChildren<UIButton>(true);
		if (addFriendButton != null)
		{
			addFriendButton.gameObject.SetActive(!isFriend && !isPrivateMatch);
			addFriendButton.isEnabled = !invitePending;
		}
	}

	private UILabel[] GetLabels(int index)
	{
		return _widgets[index].GetComponentsInChildren<UILabel>(true);
	}
}
