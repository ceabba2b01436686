using Svelto.IoC;
using Svelto.SignalChain;
using UnityEngine;

namespace Mothership.GUI.Party
{
	internal sealed class InvitePlayerToPartyGuiView : MonoBehaviour, IChainListener, IInjectionListener
	{
		public UILabel errorLabel;

		[Inject]
		internal PartyInvitePresenter Presenter { private get; set; }

		[Inject]
		internal ComponentViewBinder ViewBinder { private get; set; }

		public void OnDependenciesInjected()
		{
			ViewBinder.Bind(this, null);
			Presenter.Initialize(this);
		}

		public void Listen(object message)
		{
			Presenter.OnMessage(message);
		}

		private void Update()
		{
			if (Presenter != null)
			{
				Presenter.UpdateClickOutside();
			}
		}

		public void Show(UIWidget anchor)
		{
			if (anchor != null)
			{
				transform.position = anchor.transform.position;
			}
			gameObject.SetActive(true);
		}

		public void Hide()
		{
			gameObject.SetActive(false);
		}

		public void ShowNoErrorMsg()
		{
			if (errorLabel != null)
			{
				errorLabel.gameObject.SetActive(false);
			}
		}

		public void DisplayErrorMsg(string message)
		{
			if (errorLabel != null)
			{
				errorLabel.text = message;
				errorLabel.gameObject.SetActive(true);
			}
		}
	}
}
