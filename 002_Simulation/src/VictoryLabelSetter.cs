using UnityEngine;

internal sealed class VictoryLabelSetter : MonoBehaviour
{
	public UILabel victoryLabel;

	public void SetVictoryLabel(string text)
	{
		if (victoryLabel == null)
		{
			victoryLabel = GetComponentInChildren<UILabel>();
		}
		victoryLabel.text = text;
	}
}
