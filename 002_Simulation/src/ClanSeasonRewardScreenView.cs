using UnityEngine;

internal sealed class ClanSeasonRewardScreenView : MonoBehaviour
{
	public GameObject confirmButton;

	public GameObject clanAvatar;

	public GameObject clanSeasonLabel;

	public GameObject clanNameLabel;

	public GameObject robitsLabel;

	public GameObject personalSeasonExperienceLabel;

	public GameObject averageSeasonExperienceLabel;

	public GameObject totalSeasonExperienceLabel;
}
