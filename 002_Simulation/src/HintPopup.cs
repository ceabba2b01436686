using Loot;
using UnityEngine;

internal abstract class HintPopup : MonoBehaviour
{
	public UIPanel panel;

	public UIPanel arrowPanel;

	public UIWidget border;

	public Vector2 panelOffsetAbove;

	public UILabel nameLabel;

	public UISprite cubeSprite;

	public UISprite rarityBackground;

	public Color[] rarityColours;

	protected virtual void Start()
	{
	}

	protected void FillInCubeHintInfo(CubeTypeData cubeType)
	{
		if (nameLabel != null)
			nameLabel.text = StringTable.Instance.GetString(cubeType.nameStrKey);
		if (cubeSprite != null)
			cubeSprite.spriteName = cubeType.spriteName;
	}

	protected void SetUpRarityBackground(CubeRarity rarity)
	{
		if (rarityBackground == null)
			return;

		bool hasRarity = rarityColours != null && rarity >= CubeRarity.Common && (int)rarity < rarityColours.Length;
		rarityBackground.gameObject.SetActive(hasRarity);
		if (hasRarity)
			rarityBackground.color = rarityColours[(int)rarity];
	}

	protected virtual void PositionPopup()
	{
		Vector3 mousePosition = Input.mousePosition;
		Vector3 position = new Vector3(mousePosition.x - Screen.width / 2, mousePosition.y - Screen.height / 2, arrowPanel.transform.localPosition.z);
		arrowPanel.transform.localPosition = position;
		panel.transform.localPosition = position + new Vector3(panelOffsetAbove.x, border.height + panelOffsetAbove.y, 0f);
	}
}
