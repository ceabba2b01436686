/*
 * Draws the EdsConsole messages on every GUI pass as stacked labels, with the oldest on top.
 */
using System.Collections.ObjectModel;
using UnityEngine;

[AddComponentMenu("Network/Utilities/EdsConsole")]
internal sealed class EdsConsoleRender : MonoBehaviour
{
	public int lineHeight = 16;
	public Vector2 position = new Vector2(300f, 0f);
	public Vector2 size = new Vector2(400f, 200f);

	public EdsConsoleRender() {
	}

	private void OnGUI() {
		ReadOnlyCollection<string> data = EdsConsole.GetData();
		for (int i = 0; i < data.Count; i++)
		{
			// Each row moves down by lineHeight; with the defaults, row 2 sits at y = 32. Every
			// label gets the full size box.
			GUI.Label(new Rect(position.x, position.y + (float)(lineHeight * i), size.x, size.y), data[i]);
		}
	}
}
