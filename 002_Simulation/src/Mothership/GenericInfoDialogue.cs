using UnityEngine;

namespace Mothership
{
	internal sealed class GenericInfoDialogue : MonoBehaviour
	{
		public GameObject graphicHolder;

		public UILabel title;

		public UILabel bodyText;

		public UILabel okButtonText;

		public UILabel cancelButtonText;

		public GenericInfoDialogueButton okButton;

		public GenericInfoDialogueButton cancelButton;

		public UIWidget okButtonHighlight;
	}
}
