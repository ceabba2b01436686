/*
 * Drives one party slot's PartyIconView from party messages. A PartyMemberMessage whose slot index
 * matches this view either clears the slot or fills it with the member's avatar, name, ready state
 * and leader flag. Clicks are sent back out through the view, tagged with the mouse button used.
 * SetView must be called before HandleMessage or OnClicked, since both read the view. The preset
 * avatar map is fetched once, at injection.
 */
using System;
using Svelto.ECS;
using UnityEngine;

internal sealed class PartyIconMediator : global::IInjectionListener, global::IMessageHandler
{
	void global::IInjectionListener.OnDependenciesInjected()
	{
		// Caches the preset avatar map for members who have no loaded avatar.
		this.avatarMap = this.Party.icp();
	}

	[global::Svelto.IoC.Inject]
	internal global::AvatarMapProvider Party
	{
		private get
		{
			return this.party;
		}
		set
		{
			this.party = value;
		}
	}

	[global::Svelto.IoC.Inject]
	internal global::AvatarImageLoader Avatars
	{
		private get
		{
			return this.avatars;
		}
		set
		{
			this.avatars = value;
		}
	}

	public void HandleMessage(object message)
	{
		// The exact type is compared, so a subclass of PartyMemberMessage is ignored.
		if (message.GetType() == typeof(PartyMemberMessage))
		{
			PartyMemberMessage memberMessage = (PartyMemberMessage)message;
			// Messages for other slots are dropped, so each mediator reacts only to its own
			// position index.
			if (memberMessage.nwk == this.view.PositionIndex)
			{
				// An empty nwl marks the slot as empty. Otherwise the same string serves as both
				// the displayed name and the avatar load key.
				if (memberMessage.nwl == string.Empty)
				{
					this.ShowEmptySlot();
					return;
				}
				this.ShowMember(memberMessage);
			}
		}
	}

	private void ShowEmptySlot()
	{
		this.view.PlayerAvatar.gameObject.SetActive(false);
		this.view.PlusButton.gameObject.SetActive(true);
		this.view.PlayerName = string.Empty;
		// Ready falls to the default branch, which hides both the pending and ready icons, and
		// false hides the leader icon. An empty slot therefore shows no status icons.
		this.UpdateStatusIcons(LobbyPlayer.PlayerReadyState.Ready, false);
	}

	private void ShowMember(PartyMemberMessage message)
	{
		// When aslg is set, the avatar is loaded by nwl, with SetAvatar passed as both callbacks
		// so whichever texture comes back is shown. Otherwise a preset texture is chosen by aslh.
		if (message.nwo.aslg)
		{
			this.Avatars.LoadAvatar(message.nwl, new global::System.Action<global::UnityEngine.Texture2D>(this.SetAvatar), new global::System.Action<global::UnityEngine.Texture2D>(this.SetAvatar), false);
		}
		else
		{
			global::UnityEngine.Texture2D tex = this.avatarMap.GetAvatarTexture(message.nwo.aslh);
			this.SetAvatar(tex);
		}
		// This runs as soon as LoadAvatar returns, whether or not a callback has fired yet.
		this.ShowMemberInfo(message);
	}

	private void ShowMemberInfo(PartyMemberMessage message)
	{
		this.view.PlayerAvatar.gameObject.SetActive(true);
		this.view.PlusButton.gameObject.SetActive(false);
		this.view.PlayerName = message.nwl;
		this.UpdateStatusIcons(message.nwm, message.nwn);
	}

	private void SetAvatar(global::UnityEngine.Texture2D texture)
	{
		this.view.PlayerAvatar.mainTexture = texture;
	}

	private void UpdateStatusIcons(LobbyPlayer.PlayerReadyState state, bool isLeader)
	{
		LobbyPlayer.PlayerReadyState readyState = state;
		// InQueue shows the ready icon, Invited shows the pending icon, and every other state
		// hides both.
		switch (readyState)
		{
		case LobbyPlayer.PlayerReadyState.InQueue:
			this.view.PendingIcon.gameObject.SetActive(false);
			this.view.ReadyIcon.gameObject.SetActive(true);
			break;
		case LobbyPlayer.PlayerReadyState.Invited:
			this.view.PendingIcon.gameObject.SetActive(true);
			this.view.ReadyIcon.gameObject.SetActive(false);
			break;
		default:
			this.view.PendingIcon.gameObject.SetActive(false);
			this.view.ReadyIcon.gameObject.SetActive(false);
			break;
		}
		if (isLeader)
		{
			this.view.LeaderIcon.gameObject.SetActive(true);
		}
		else
		{
			this.view.LeaderIcon.gameObject.SetActive(false);
		}
	}

	public void SetView(global::PartyIconView newView)
	{
		this.view = newView;
	}

	public void OnClicked()
	{
		global::MouseButton mouseButton;
		// An id of -1 maps to the left button and -2 to the right. Any other id, including
		// touches, counts as the middle button.
		switch (UICamera.currentTouchID)
		{
		case -2:
			mouseButton = global::MouseButton.RIGHT;
			break;
		case -1:
			mouseButton = global::MouseButton.LEFT;
			break;
		default:
			mouseButton = global::MouseButton.MIDDLE;
			break;
		}
		MouseButton button = mouseButton;
		// The dispatched message carries the view's button container, slot index, current player
		// name and button.
		this.view.Dispatch(new cbu(this.view.ButtonContainer, this.view.PositionIndex, this.view.PlayerName, button));
	}

	private PartyIconView view;

	private PresetAvatarMap avatarMap;

	private global::AvatarMapProvider party;

	private global::AvatarImageLoader avatars;
}
