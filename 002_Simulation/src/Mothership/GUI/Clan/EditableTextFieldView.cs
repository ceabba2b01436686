using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership.GUI.Clan
{
	internal sealed class EditableTextFieldView : MonoBehaviour, IChainListener, IInjectionListener
	{
		public UIInput input;

		[Inject]
		internal ClanTextFieldFocusController Controller { private get; set; }

		public void OnDependenciesInjected()
		{
			Controller.SetTextField(this);
		}

		public void Listen(object message)
		{
			Controller.OnSocialMessage(message);
		}

		public void UnfocusTextField()
		{
			if (input != null)
			{
				input.isSelected = false;
			}
		}

		private void OnSelect(bool selected)
		{
			if (selected)
			{
				Controller.DisableKeyboardInput();
			}
			else
			{
				Controller.RestoreKeyboardInput();
			}
		}
	}
}
