/*
 * Holds the local player's avatar widgets for an injected LocalPlayerAvatarController. Start
 * passes this view to Initialise, and every signal-chain notification goes to HandleEvent.
 */
using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

internal class AvatarViewLocalPlayer : MonoBehaviour, IChainListener, IInjectionListener {
	public UITexture Texture;
	public UIWidget PartyLeaderCrown;
	public UIWidget GreenTick;

	[Inject]
	internal LocalPlayerAvatarController avatarPresenterLocalPlayer {
		private get;
		set;
	}

	void IChainListener.Listen(object notification) {
		avatarPresenterLocalPlayer.HandleEvent(notification);
	}

	void Start() {
		avatarPresenterLocalPlayer.Initialise(this);
	}

	public void OnDependenciesInjected() {
	}
}
