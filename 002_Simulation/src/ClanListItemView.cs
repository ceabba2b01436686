using Robocraft.GUI;
using SocialServiceLayer;
using Svelto.SignalChain;
using UnityEngine;

internal sealed class ClanListItemView : MonoBehaviour, IGenericListEntryView
{
	public UILabel clanNameLabel;

	private string _clanName;

	public void UpdateData(object data)
	{
		_clanName = ((ClanInfo)data).ClanName;
		clanNameLabel.text = _clanName;
	}

	public void Default()
	{
		_clanName = string.Empty;
		clanNameLabel.text = string.Empty;
	}

	private void OnClick()
	{
		new BubbleSignal<IChainRoot>(transform).Dispatch(new GenericComponentMessage(MessageType.ButtonWithinListClicked, string.Empty, string.Empty, new ListEntryDataContainer(this, _clanName)));
	}
}
