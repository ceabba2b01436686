/*
 * Wraps the UILabel on this object so callers can set or blank its text; Setup must run first,
 * because it caches the label and clears it.
 */
using UnityEngine;
namespace Robocraft.GUI{
	[RequireComponent(typeof(UILabel))]
	public class UITextLabelAdapter : MonoBehaviour {
		private UILabel _textLabel;
		public void Setup()
		{
			this._textLabel = base.GetComponent<UILabel>();
			this._textLabel.text = string.Empty;
		}
		public void SetTextLabel(string newText)
		{
			this._textLabel.text = newText;
		}
		public void Clear()
		{
			this._textLabel.text = string.Empty;
		}
	}
}
