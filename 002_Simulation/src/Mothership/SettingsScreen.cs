using Svelto.IoC;
using UnityEngine;

namespace Mothership
{
	internal sealed class SettingsScreen : MonoBehaviour, IInjectionListener
	{
		[Inject]
		internal SettingsScreenPresenter presenter { private get; set; }

		void IInjectionListener.OnDependenciesInjected()
		{
			presenter.settingsScreen = this;
		}

		public void Show()
		{
			base.gameObject.SetActive(true);
		}

		public void Hide()
		{
			base.gameObject.SetActive(false);
		}

		public bool IsActive()
		{
			return base.gameObject.activeSelf;
		}
	}
}
