using System;
using System.Collections.Generic;
using UnityEngine;

internal sealed class LobbyTeamListView : MonoBehaviour
{
	public GameObject rowTemplate;

	public Color myColour = Color.yellow;

	public Color teamColour = Color.white;

	public Color platoonColour = Color.green;

	public Color enemyColour = Color.red;

	public Color blockedColour = Color.grey;

	private readonly Dictionary<string, UILabel[]> _rows = new Dictionary<string, UILabel[]>(StringComparer.OrdinalIgnoreCase);

	public void AddPlayer(PlayerDataDependency playerData, string robotName)
	{
		UILabel[] labels;
		if (!_rows.TryGetValue(playerData.PlayerName, out labels))
		{
			GameObject row = rowTemplate != null ? Instantiate(rowTemplate, rowTemplate.transform.parent) : new GameObject(playerData.PlayerName);
			row.SetActive(true);
			labels = row.GetComponentsInChildren<UILabel>(true);
			_rows[playerData.PlayerName] = labels;
		}
		if (labels.Length > 0)
			labels[0].text = playerData.PlayerName;
		if (labels.Length > 1)
			labels[1].text = robotName;
	}

	public void SetPlayerColour(string playerName, bool isMe, bool isMyTeam, bool isInMyPlatoon, bool isBlocked)
	{
		UILabel[] labels;
		if (!_rows.TryGetValue(playerName, out labels))
			return;

		Color colour = enemyColour;
		if (isBlocked)
			colour = blockedColour;
		else if (isMe)
			colour = myColour;
		else if (isInMyPlatoon)
			colour = platoonColour;
		else if (isMyTeam)
			colour = teamColour;

		for (int i = 0; i < labels.Length; i++)
			labels[i].color = colour;
	}
}
