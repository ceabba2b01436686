/*
 * Starts hidden in Awake. After injection it shows itself if no LoadingDisplay was supplied.
 * Otherwise it passes its game object to display.egi and WorldSwitchLoading to the input service.
 */
using Svelto.IoC;
using UnityEngine;

public class BigLoadingScreen : MonoBehaviour, IInjectionListener {
	[Inject]
	internal LoadingDisplay display {
		private get;
		set;
	}

	[Inject]
	internal ShortCutService guiInputController {
		private get;
		set;
	}

	void Awake() {
		base.gameObject.SetActive(false);
	}

	public void OnDependenciesInjected() {
		if (display == null) {
			base.gameObject.SetActive(true);
			return;
		}
		display.egi(base.gameObject);
		guiInputController.OpenScreen(GuiScreens.WorldSwitchLoading);
	}
}
