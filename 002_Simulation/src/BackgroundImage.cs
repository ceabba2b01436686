/*
 * Shows or hides the assigned panel by toggling its game object.
 */
using UnityEngine;

internal class BackgroundImage : MonoBehaviour {
	public UIPanel panel;

	public void Show() {
		panel.gameObject.SetActive(true);
	}

	public void Hide() {
		panel.gameObject.SetActive(false);
	}
}
